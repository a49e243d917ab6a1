/*
 * Sorts file paths by creation time: casts each argument to string and compares the files'
 * CreationTime values, so earlier files come first.
 */
using System;
using System.IO;
using System.Collections;

namespace DalroLia
{
	internal class CompareFileByDate : IComparer
	{
		#region IComparer Members

		int IComparer.Compare(object a, object b)
		{
			FileInfo aFile = new FileInfo((string)a);
			FileInfo bFile = new FileInfo((string)b);

			DateTime aDate = aFile.CreationTime;
			DateTime bDate = bFile.CreationTime;

			return DateTime.Compare(aDate, bDate);
		}
		#endregion
	}
}
