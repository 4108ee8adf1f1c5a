using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Calendar
{
	[Serializable()]
	public class SavedDates
	{
		/// <summary>
		/// Keys are "yyyy-MM-dd" strings and values are note text.
		/// </summary>
		public static Hashtable dates;
		public static String fileName = "dates.bin";
		public static String filePath = "";
		public static String dirPath = "";

		public SavedDates()
		{
		}

		public static void saveFile()
		{
			try
			{
				IFormatter formatter = new BinaryFormatter();
				// This uses filePath as set by openFile. If openFile has not run, or could not keep
				// an unreadable file aside, the empty path fails and the error is shown in a message box.
				Stream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
				formatter.Serialize(stream, dates);
				stream.Close();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Save Error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public static void openFile()
		{
			try
			{
				filePath          = Path.Combine(dirPath, fileName);
				// The table is reset before reading. A missing file, unreadable file or rejected
				// type leaves an empty table.
				dates           = new Hashtable();
				IFormatter formatter = new BinaryFormatter();
				formatter.Binder = new DatesBinder();
				// The file is let go even when the read fails, so that it can be written again.
				using(Stream stream = new FileStream(filePath,
					FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					dates =(Hashtable)formatter.Deserialize(stream);
				}
			}
			catch (Exception)
			{
				// A file that is there but cannot be read is copied aside first, so that the next
				// save does not overwrite its notes; if even that fails, saving is refused.
				try
				{
					if(File.Exists(filePath))
					{
						File.Copy(filePath, filePath + ".bad", true);
					}
				}
				catch (Exception)
				{
					filePath = "";
				}
			}
		}

		// Only the types a saved dates table consists of may be read back.
		private sealed class DatesBinder : SerializationBinder
		{
			public override Type BindToType(String assemblyName, String typeName)
			{
				// Types are matched by full name only; the assembly name is ignored. Any other
				// type aborts the whole read.
				if(typeName == typeof(Hashtable).FullName)
				{
					return typeof(Hashtable);
				}
				if(typeName == typeof(String).FullName)
				{
					return typeof(String);
				}
				throw new SerializationException("Unexpected type in dates file: " + typeName);
			}
		}
	}
}
