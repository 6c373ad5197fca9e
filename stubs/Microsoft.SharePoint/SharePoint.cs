// Stand-in for SharePoint's server object model (Microsoft.SharePoint), which runs only inside a
// SharePoint farm. It holds only the members ExCMCleanUp calls and keeps sites on disk: a site is
// the folder <SHAREPOINT_SITES>/<host><path> of its URL, a list is a file <Title>.list in it, and a
// file named ReadOnly in the folder locks the site.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// A site collection, opened from the folder of its URL.
    /// </summary>
    public class SPSite : IDisposable
    {
        private string m_folder;
        private string m_url;

        public SPSite( string requestUrl )
        {
            Uri uri = new Uri( requestUrl );
            string root = Environment.GetEnvironmentVariable( "SHAREPOINT_SITES" );
            m_folder = Path.Combine( String.IsNullOrEmpty( root ) ? Directory.GetCurrentDirectory() : root, uri.Host, uri.LocalPath.TrimStart( '/' ) );
            m_url = requestUrl;
            if( !Directory.Exists( m_folder ) )
            {
                throw new FileNotFoundException( String.Format( "The site {0} could not be found.", requestUrl ) );
            }
        }

        public SPWeb OpenWeb()
        {
            return new SPWeb( m_folder, m_url );
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The web of a site; its lists are the site folder's .list files.
    /// </summary>
    public class SPWeb : IDisposable
    {
        private SPListCollection m_lists;

        internal SPWeb( string folder, string url )
        {
            m_lists = new SPListCollection( folder, url );
        }

        public SPListCollection Lists
        {
            get { return m_lists; }
        }

        public void Dispose()
        {
        }
    }

    public class SPListCollection
    {
        private string m_folder;
        private string m_url;

        internal SPListCollection( string folder, string url )
        {
            m_folder = folder;
            m_url = url;
        }

        public SPList this[string title]
        {
            get
            {
                string path = Path.Combine( m_folder, title + ".list" );
                if( !File.Exists( path ) )
                {
                    throw new ArgumentException( String.Format( "List '{0}' does not exist at site with URL '{1}'.", title, m_url ) );
                }
                return new SPList( path, Path.Combine( m_folder, "ReadOnly" ), m_url );
            }
        }
    }

    /// <summary>
    /// A list, kept as a file whose line AllowDeletion=False protects it from deletion.
    /// </summary>
    public class SPList
    {
        private const string ProtectedLine = "AllowDeletion=False";
        private string m_path;
        private string m_lockPath;
        private string m_url;
        private bool m_allowDeletion;

        internal SPList( string path, string lockPath, string url )
        {
            m_path = path;
            m_lockPath = lockPath;
            m_url = url;
            m_allowDeletion = !IsProtected( File.ReadAllLines( path ) );
        }

        public bool AllowDeletion
        {
            get { return m_allowDeletion; }
            set { m_allowDeletion = value; }
        }

        /// <summary>
        /// Saves AllowDeletion into the list's file, keeping its other lines.
        /// </summary>
        public void Update()
        {
            CheckWritable();
            var lines = new List<string>();
            foreach( string line in File.ReadAllLines( m_path ) )
            {
                if( !line.Trim().StartsWith( "AllowDeletion=", StringComparison.Ordinal ) )
                {
                    lines.Add( line );
                }
            }
            lines.Add( "AllowDeletion=" + m_allowDeletion );
            File.WriteAllLines( m_path, lines );
        }

        public void Delete()
        {
            CheckWritable();
            if( IsProtected( File.ReadAllLines( m_path ) ) )
            {
                throw new InvalidOperationException( "This list cannot be deleted because AllowDeletion is false." );
            }
            File.Delete( m_path );
        }

        private void CheckWritable()
        {
            if( File.Exists( m_lockPath ) )
            {
                throw new UnauthorizedAccessException( String.Format( "The site {0} is read-only.", m_url ) );
            }
        }

        private static bool IsProtected( string[] lines )
        {
            foreach( string line in lines )
            {
                if( line.Trim() == ProtectedLine )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
