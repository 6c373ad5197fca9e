/*
 * Outcome states for one list's cleanup; NotSet is the default value.
 */
namespace SytaVel.SharePoint.Delegation.ExCMCleanUp
{
	public enum ExCMListStatus
	{
		NotSet,
		Removed,
		DoesNotExist,
		Error
	}
}
