/*
 * Resolves a per-product "Library" folder under the machine-wide application data folder, creating
 * it on demand, and accepts only paths that begin with "images".
 */
using System;
using System.IO;

namespace JalreRia.Preview
{
	public class CLibraryRelativePathRemover:CRelativePathsRemover
	{
		private string m_strProductName;
		public CLibraryRelativePathRemover(string strProductName)
		{
			m_strProductName = strProductName;
		}
		/// <summary>
		/// Each read rebuilds the path and creates any missing level, parent first; assigned values
		/// are discarded.
		/// </summary>
		public override string TargetDirPath
		{
			get
			{
				string strCommonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				string targetDirPath = Path.Combine(strCommonAppData,m_strProductName);
				if(!Directory.Exists(targetDirPath))
				{
					try
					{
						Directory.CreateDirectory(targetDirPath);
					}
					catch(Exception ex)
					{
						// The failing path is put in the message, and the original error is kept
						// as the inner exception.
						throw new Exception(string.Format("Failed to create directory '{0}'",targetDirPath),ex);
					}
				} // if
				targetDirPath = Path.Combine(targetDirPath,"Library");
				if(!Directory.Exists(targetDirPath))
				{
					try
					{
						Directory.CreateDirectory(targetDirPath);
					}
					catch(Exception ex)
					{
						throw new Exception(string.Format("Failed to create directory '{0}'",targetDirPath),ex);
					}
				} // if

				return targetDirPath;
			}
			set{}
		}


		public override bool RequiredPartOfImagePath(string path)
		{
			// A match only at index 0 counts: "images/a.png" passes, "data/images/a.png" does not.
			return path.IndexOf("images")==0;
		}
	}

} // namespace
