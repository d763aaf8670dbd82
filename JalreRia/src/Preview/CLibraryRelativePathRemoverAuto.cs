/*
 * Points the base remover at the product's Library directory under common application data and
 * rewrites only paths that start with "images". Combined with what CImagesCopier writes,
 * Images\a.png becomes <CommonApplicationData>\<product>\Library\Images\a.png.
 */
using System;
using System.IO;

namespace JalreRia.Preview
{
    public class CLibraryRelativePathRemoverAuto : CRelativePathsRemover
    {
        string m_strProductName;
        public CLibraryRelativePathRemoverAuto(
            string strProductName
            )
	    {
            m_strProductName = strProductName;
        }

        /// <summary>
        /// The getter rebuilds the path and creates any missing directory each time it is read,
        /// wrapping a creation failure in an Exception that names the directory; the setter throws
        /// away whatever is assigned.
        /// </summary>
        public override string TargetDirPath
        {
            get
            {
                string strLibraryDirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                strLibraryDirPath = Path.Combine(strLibraryDirPath, m_strProductName);
                if (!Directory.Exists(strLibraryDirPath))
                {
                    try
                    {
                        Directory.CreateDirectory(strLibraryDirPath);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Failed to create directory '{0}'", strLibraryDirPath), ex);
                    }
                }
                strLibraryDirPath = Path.Combine(strLibraryDirPath, "Library");
                if (!Directory.Exists(strLibraryDirPath))
                {
                    try
                    {
                        Directory.CreateDirectory(strLibraryDirPath);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Failed to create directory '{0}'", strLibraryDirPath), ex);
                    }
                }


                return strLibraryDirPath; 
            }
            set
            {
            }
        }
        public override bool RequiredPartOfImagePath(string path)
        {
            // The base class passes the path already lowercased, so Images\a.png matches; paths
            // that do not start with images are left as they are.
            return path.IndexOf("images") == 0;
        }
    }
}
