using System;
using System.Data;

namespace GARRETEC.API.Utility
{
	/// <summary>
	/// Typed table of the files attached to a holder, as FileManager fills it.
	/// </summary>
	public class HolderFiles
	{
		public class FilesDataTable : DataTable
		{
			public FilesDataTable() : base("Files")
			{
			}

			public FilesRow this[int index]
			{
				get { return (FilesRow)Rows[index]; }
			}

			protected override Type GetRowType()
			{
				return typeof(FilesRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new FilesRow(builder);
			}
		}

		public class FilesRow : DataRow
		{
			internal FilesRow(DataRowBuilder builder) : base(builder)
			{
			}
		}
	}
}
