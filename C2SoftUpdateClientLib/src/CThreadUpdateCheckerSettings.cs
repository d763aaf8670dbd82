/*
 * Holds and persists one product's checker state: when the last check ran, how long to wait before
 * the next one, and which update IDs the user skipped. Load and Store read and write this state
 * with DataContractSerializer to a per-user file named after the upgrade code. Load falls back to
 * a fresh object when the file is missing, empty or unreadable.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization;

namespace C2SoftUpdateClientLib
{
    // thread-checker's configuration
    //
    [Serializable]
    class CThreadUpdateCheckerSettings
    {
        #region Properties

        /// <summary>
        /// Set far in the past, so that together with the zero default of m_timeSpanNextUpdate a
        /// fresh object makes the first check due at once.
        /// </summary>
        DateTime m_timeLastCheckPerfomed = new DateTime( 2000, 1, 1 );
        TimeSpan m_timeSpanNextUpdate;
        StringCollection m_setSkippedUpdates = new StringCollection();

        public DateTime TimeLastCheckPerfomed
        {
            get { return m_timeLastCheckPerfomed; }
            set { m_timeLastCheckPerfomed = value; }
        }

        public TimeSpan TimeSpanNextUpdate
        {
            get { return m_timeSpanNextUpdate; }
            set { m_timeSpanNextUpdate = value; }
        }

        /// <summary>
        /// Has the same effect as the TimeSpanNextUpdate setter; callers use it to return from a
        /// reminder span to the configured interval.
        /// </summary>
        public void SetStandardTimeSpanNextUpdate(TimeSpan interval)
        {
            m_timeSpanNextUpdate = interval;
        }
        public StringCollection SkippedUpdates
        {
            get { return m_setSkippedUpdates; }
        }
        #endregion

        #region Serialization
        //
        // upgrade version
        //
        // returns new object on missing file
        public static CThreadUpdateCheckerSettings Load( string strUpgradeCode )
        {
            CThreadUpdateCheckerSettings result = new CThreadUpdateCheckerSettings();
            string strPathAppConfig = GetConfFilePath( strUpgradeCode );
            if ( !File.Exists( strPathAppConfig ) )
            {
                return result;
            }
            using ( FileStream fs = new FileStream( strPathAppConfig, FileMode.Open, FileAccess.Read ) )
            {
                if ( fs.Length > 0 )
                {
                    // The type is marked [Serializable] without data-contract attributes, so the
                    // serializer reads and writes all its fields.
                    DataContractSerializer serializer = new DataContractSerializer( typeof( CThreadUpdateCheckerSettings ) );
                    try
                    {
                        // Only SerializationException is absorbed; I/O errors from opening or
                        // reading the file reach the caller.
                        result = serializer.ReadObject( fs ) as CThreadUpdateCheckerSettings;
                    }
                    catch ( SerializationException )
                    {
                        // unreadable settings file, start with defaults
                    }
                }
            }
            return result;
        }
        //
        // upgrade version
        //
        // may throw, catch
        public static void Store( CThreadUpdateCheckerSettings settings, string strUpgradeCode )
        {
            string strPathAppConfig = GetConfFilePath( strUpgradeCode );
            // FileMode.Create truncates an existing file, so each Store replaces the whole state;
            // errors from the path or the file are not caught here.
            using ( FileStream fs = new FileStream( strPathAppConfig, FileMode.Create, FileAccess.ReadWrite ) )
            {
                DataContractSerializer serializer = new DataContractSerializer( typeof( CThreadUpdateCheckerSettings ) );
                serializer.WriteObject( fs, settings );
                fs.Flush();
                fs.Close();
            }
        }
        #endregion

        #region Implementation
        //
        // upgrade version, makes conf under %appdata%
        //
        // may throw
        protected static string GetConfFilePath( string strUpgradeCode )
        {
            string strPathAppData = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );
            string strPathAppDataDir = Path.Combine( strPathAppData, "CalneLia Software Update" );
            if ( !Directory.Exists( strPathAppDataDir ) )
            {
                try
                {
                    Directory.CreateDirectory( strPathAppDataDir );
                }
                catch ( Exception ex )
                {
                    throw new Exception( String.Format( "Failed to create directory '{0}'.", strPathAppDataDir ), ex );
                }
            }
            // Each upgrade code gets its own file in a subfolder of the user's application data
            // folder; the folder is created on first use, and a creation failure is rethrown with
            // the path.
            string strPathAppConfig = Path.Combine( strPathAppDataDir, strUpgradeCode + ".dat" );
            return strPathAppConfig;
        }
        #endregion
    }
}
