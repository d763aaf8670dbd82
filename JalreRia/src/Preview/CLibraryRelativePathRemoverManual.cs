/*
 * Does the same rewrite as the automatic variant, but against a library directory given to the
 * constructor, which TargetDirPath returns as is, without creating it and ignoring assignment.
 */
using System;

namespace JalreRia.Preview
{
    class CLibraryRelativePathRemoverManual : CRelativePathsRemover
    {
        string m_strWorkingDirPath;
        public CLibraryRelativePathRemoverManual(string strLibraryDirPath
            )
        {
            m_strWorkingDirPath = strLibraryDirPath;
        }

        public override string TargetDirPath
        {
            get
            {
                return m_strWorkingDirPath;
            }
            set
            {
            }
        }
        public override bool RequiredPartOfImagePath(string path)
        {
            // Matches only lowercased paths that begin with images.
            return path.IndexOf("images") == 0;
        }
    }
}
