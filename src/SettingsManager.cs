/*
 * Keeps the application's settings as one static Settings object, stored in a binary file under
 * the user's application-data folder. The calls go in order: setupLocation picks the folder, load
 * sets the file path and reads the object, and save writes it back to that path. Reading goes
 * through a binder that admits only the types listed in it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Calendar
{
	public class SettingsManager
	{
		public static Settings settings;
		public static String fileName = "settings.bin";
		public static String appFolder = "WellCraftedCalendar";
		public static String dirPath = "";
		public static String filePath = "";
		public static bool disabled = false;

		public SettingsManager()
		{
		}

		public static void setupLocation()
		{
			// The folder is made under the user's application-data folder. Where it can't be
			// made, the settings are not saved.
			try
			{
				dirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appFolder);
				Directory.CreateDirectory(dirPath);
			}
			catch (Exception)
			{
				disabled = true;
			}
		}

		/// <summary>
		/// Writes to the path set by load. Before load runs the path is empty, so the FileStream
		/// throws and the error is shown in a message box.
		/// </summary>
		public static void save()
		{
				try
				{
					IFormatter formatter = new BinaryFormatter();
					Stream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
					formatter.Serialize(stream, settings);
					stream.Close();
				}
				catch (Exception e)
				{
					MessageBox.Show(e.Message, "Save Error",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
		}

		public static bool load()
		{
			// settings holds the defaults before reading starts, so on a missing file or any
			// failure the caller gets false and the defaults; true means a stored object was read.
			bool success = false;
			try
			{
				filePath = Path.Combine(dirPath, fileName);
				
				settings = new Settings();
				if(File.Exists(filePath))
				{
					IFormatter formatter = new BinaryFormatter();
					formatter.Binder = new SettingsBinder();
					// The file is let go even when the read fails, so that it can be written again.
					using(Stream stream = new FileStream(filePath,
						FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						settings = (Settings)formatter.Deserialize(stream);
					}
					success = true;
				}
			}
			catch (Exception)
			{
			}

			return success;
		}

		// Only the types a settings object consists of may be read back.
		private sealed class SettingsBinder : SerializationBinder
		{
			private static readonly Type[] allowedTypes = {
				typeof(Settings), typeof(Rectangle), typeof(Font), typeof(Color),
				typeof(FontStyle), typeof(GraphicsUnit), typeof(DateTime), typeof(Boolean) };

			/// <summary>
			/// Matches on the full type name alone and ignores the assembly name. Any other type
			/// throws, and load's catch turns that into a false result.
			/// </summary>
			public override Type BindToType(String assemblyName, String typeName)
			{
				foreach(Type t in allowedTypes)
				{
					if(t.FullName == typeName)
					{
						return t;
					}
				}
				throw new SerializationException("Unexpected type in settings file: " + typeName);
			}
		}

		[Serializable()]
		public class Settings
		{
			public Rectangle bounds;
			/// <summary>
			/// There is no initializer, so both fonts are null in a fresh Settings object.
			/// </summary>
			public Font     fontText;
			public Font     fontCalendar;
			public Boolean  maximized = false;
			/// <summary>
			/// Defaults to the moment the Settings object is made.
			/// </summary>
			public DateTime selectedDate = DateTime.Now;
			public Boolean  mondayFirst = false;
			public Color colorMainBackground = Color.FromArgb(173, 182, 154);
			public Color colorDayBox = Color.FromArgb(220, 226, 186);
			public Color colorDayEmptyBox = Color.FromArgb(121, 146, 109);
			public Color colorDayHighlightBox = Color.FromArgb(242, 230, 200);
			public Color colorTextCalendar = Color.FromArgb(33, 66, 28);
			public Color colorTextNote = Color.FromArgb(101, 35, 16);

			public Settings()
			{
			}
		}
	}
}
