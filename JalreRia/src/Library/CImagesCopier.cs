/*
 * Copies each image named in a double-quoted src attribute into
 * CommonApplicationData\<product>\Library\Images and rewrites the reference to Images\<name>.
 * Proceed clears the per-document map of copied files and sets the base directory from the
 * document's path. The regex replace then calls MatchEvaluator for each attribute. MatchEvaluator
 * resolves the image path, copies the file once under a free name and passes the tag to
 * GetRelativePathToLibrary. If one image fails, the error is shown through CDlgErrorReport and
 * that attribute stays unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using System.IO;

using C2WinControls;

namespace JalreRia.Library
{
    class CImagesCopier
    {
        Regex m_regex;
        string m_strHtml;
        string m_strProductName;
        /// <summary>
        /// PathCreateFromUrl turns a file URL into a local path and returns 0 on success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shlwapi.dll", EntryPoint = "PathCreateFromUrl", SetLastError = true)]
        private static extern int PathCreateFromUrl([System.Runtime.InteropServices.In] string url, [System.Runtime.InteropServices.Out] StringBuilder path, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref uint pathLength, [System.Runtime.InteropServices.In] uint reserved); 
        
        /// <summary>
        /// Maps a resolved source path to its copy, so an image referenced several times in one
        /// document is copied only once.
        /// </summary>
        Dictionary<string, string> m_mapReplacedPaths = new Dictionary<string, string>();
        /// <summary>
        /// Used only to add a number to a copied file's name when that name is already taken.
        /// </summary>
        Random m_randomizer = new Random((int)DateTime.Now.Ticks);
        string m_strBaseUrl = string.Empty;

        public CImagesCopier(string strProductName)
        {
            m_strProductName = strProductName;

            // The pattern matches any double-quoted src attribute, not only on img tags; ImagePath
            // is the text up to the first closing quote.
            string strPattern = "src\\s*=\\s*\\\"(?<ImagePath>[^\\\"]*?)\\\"";
            m_regex = new Regex(strPattern, RegexOptions.IgnoreCase);
        }
        
        public string Proceed(string strHtml, string strFilePath)
        {
            m_strHtml = strHtml;
            m_mapReplacedPaths.Clear();

            // When no file path is given, m_strBaseUrl keeps the value from an earlier call, which
            // starts out empty, so relative paths are then left unresolved.
            if (!string.IsNullOrEmpty(strFilePath))
            {
                m_strBaseUrl = Path.GetDirectoryName(strFilePath);
            }

            string result = m_regex.Replace(m_strHtml, new MatchEvaluator(MatchEvaluator));
            m_strHtml = result;

            return m_strHtml;
        }

        string MatchEvaluator(Match match)
        {
            try
            {
                GroupCollection groups = match.Groups;

                Group group = groups["ImagePath"];
                if (group != null && group.Success)
                {
                    string strOldImagePath = group.Value.Trim(new char[] { '"', '\'' });
                    string strOldImagePathOriginal = strOldImagePath;
                    //handle relative paths
                    if (!string.IsNullOrEmpty(m_strBaseUrl) && strOldImagePath.Length > 2
                        && strOldImagePath[1] != ':'
                        && !strOldImagePath.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                    {
                        strOldImagePath = Path.Combine(m_strBaseUrl, strOldImagePath);
                    }
                    else
                    {
                        StringBuilder finalPath = new StringBuilder(2048);
                        uint size = (uint)(finalPath.Capacity - 1);
                        int nResult = PathCreateFromUrl(strOldImagePath, finalPath, ref size, 0);
                        if (nResult == 0)
                        {
                            strOldImagePath = finalPath.ToString();
                        }
                        strOldImagePath = strOldImagePath.Replace('/', '\\');
                    }

                    string strNewImagePath = "";
                    // A copy already recorded for this document is reused without touching the
                    // disk.
                    if (m_mapReplacedPaths.TryGetValue(strOldImagePath, out strNewImagePath) && strNewImagePath.Length > 0)
                    {
                        return GetRelativePathToLibrary(match.Value, strOldImagePathOriginal, strNewImagePath);
                    }

                    // A file that does not exist leaves the attribute as it is.
                    if(!File.Exists(strOldImagePath))
                    {
                        return match.Value;
                    }

                    strNewImagePath = Path.Combine(TargetDirPath, Path.GetFileName(strOldImagePath));
                    // The comparison ignores case; a source that is already in the target
                    // directory is neither copied nor added to the map.
                    if(string.Compare(strNewImagePath, strOldImagePath, true) == 0) // file already inside target dir
                    {
                        return GetRelativePathToLibrary(match.Value, strOldImagePathOriginal, strNewImagePath);
                    }

                    // A random number is added until the name is free, so a.png might become
                    // a1804289383.png; File.Copy below therefore never meets an existing target.
                    while (File.Exists(strNewImagePath))
                    {
                        string strNewName = string.Format("{0}{1}{2}", Path.GetFileNameWithoutExtension(strOldImagePath), m_randomizer.Next(), Path.GetExtension(strOldImagePath));
                        strNewImagePath = Path.Combine(TargetDirPath, strNewName);
                    }

                    File.Copy(strOldImagePath, strNewImagePath);
                    m_mapReplacedPaths[strOldImagePath] = strNewImagePath;

                    return GetRelativePathToLibrary(match.Value, strOldImagePathOriginal, strNewImagePath);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failure to create a directory in TargetDirPath, ends
                // up here, and the match is then returned unchanged.
                CDlgErrorReport.Show(string.Format("Failed to process image {0}", match.Value), ex);
            }


            return match.Value;
        }
        string GetRelativePathToLibrary(string tag, string oldPath, string newPath)
        {
            // Replace swaps every occurrence of the original path inside the matched src text for
            // Images\<name of the copy>.
            string result = Path.Combine("Images", Path.GetFileName(newPath));
            return tag.Replace(oldPath, result);
        }
        /// <summary>
        /// Rebuilds the path on every access and creates each missing level in turn; a failure is
        /// wrapped in an Exception that names the directory.
        /// </summary>
        private string TargetDirPath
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

                strLibraryDirPath = Path.Combine(strLibraryDirPath, "Images");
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
        }
    }
}
