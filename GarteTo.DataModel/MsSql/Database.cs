/*
 * Holds a database's name and its objects, and saves or loads the whole structure as plain XML, as
 * gzip-compressed XML or with BinaryFormatter. The XML serializer is built anew on each call, with
 * every concrete DatabaseObject subclass of this assembly declared as an extra type, because
 * Objects holds them through the abstract base. Read without a mode picks compressed XML for the
 * snapshot extension and plain XML otherwise. Write without a mode always writes plain XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using GarteTo.DataModel.Serialization;

namespace GarteTo.DataModel.MsSql
{
	/// <summary>
	/// A database structure: every object with what a later compare needs. It is written to and
	/// read from snapshot files.
	/// </summary>
	[Serializable]
	public class Database
	{
		private readonly List<DatabaseObject> objects = new List<DatabaseObject>();

		public string Name { get; set; }

		public List<DatabaseObject> Objects
		{
			get { return objects; }
		}

		private static XmlSerializer NewXmlSerializer()
		{
			// Without these extra types XmlSerializer could not handle the subclasses held in
			// Objects; a new non-abstract subclass in this assembly is picked up with no change
			// here.
			Type[] objectTypes = typeof(Database).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(DatabaseObject)) && !type.IsAbstract).ToArray();
			return new XmlSerializer(typeof(Database), objectTypes);
		}

		/// <summary>
		/// A file with the snapshot extension, in any case, is read as compressed, any other as XML.
		/// </summary>
		public static Database Read(string fileName)
		{
			// Example: "db.SNP" has the extension ".SNP", which equals ".snp" ignoring case, so it
			// is read compressed; "db.xml" is read as XML.
			return Read(fileName, string.Equals(Path.GetExtension(fileName), "." + SerializationInfo.CompressedFileExtension, StringComparison.OrdinalIgnoreCase) ? SerializationMode.Compressed : SerializationMode.Xml);
		}

		public static Database Read(string fileName, SerializationMode mode)
		{
			using (Stream file = File.OpenRead(fileName))
			{
				switch (mode)
				{
					case SerializationMode.Binary:
						return (Database)new BinaryFormatter().Deserialize(file);
					case SerializationMode.Compressed:
						using (Stream zip = new GZipStream(file, CompressionMode.Decompress))
							return (Database)NewXmlSerializer().Deserialize(zip);
					// Any mode other than Binary and Compressed, including a value outside the
					// enum, reads as plain XML.
					default:
						return (Database)NewXmlSerializer().Deserialize(file);
				}
			}
		}

		public void Write(string fileName)
		{
			Write(fileName, SerializationMode.Xml);
		}

		public void Write(string fileName, SerializationMode mode)
		{
			using (Stream file = File.Create(fileName))
			{
				switch (mode)
				{
					case SerializationMode.Binary:
						new BinaryFormatter().Serialize(file, this);
						break;
					case SerializationMode.Compressed:
						// Disposing the GZip stream writes out the last compressed data before the
						// file is closed, so the inner using must end before the outer one.
						using (Stream zip = new GZipStream(file, CompressionMode.Compress))
							NewXmlSerializer().Serialize(zip, this);
						break;
					default:
						NewXmlSerializer().Serialize(file, this);
						break;
				}
			}
		}
	}
}
