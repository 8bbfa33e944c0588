/*
 * Declares a contract exposing an object's attached files, file table name and holder ID.
 */
namespace GARRETEC.API.Utility {
	public interface IFileHolder {
		HolderFiles.FilesDataTable GetAttachedFiles();

		string FileTable {
			get;
		}

		int FileHolderID {
			get;
		}
	}
}
