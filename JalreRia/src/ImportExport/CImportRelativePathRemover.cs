/*
 * Remover whose target directory is whatever the caller assigns; it rewrites every img path.
 */
namespace JalreRia.ImportExport
{
    public class CImportRelativePathRemover : CRelativePathsRemover
    {
        public override string TargetDirPath {get;set;}
        public CImportRelativePathRemover ()
	    {
        }
    }
}
