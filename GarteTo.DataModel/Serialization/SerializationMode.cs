namespace GarteTo.DataModel.Serialization
{
	/// <summary>
	/// Xml is value 0, the default. Compressed is gzipped XML.
	/// </summary>
	public enum SerializationMode
	{
		Xml,
		Binary,
		Compressed
	}

	public static class SerializationInfo
	{
		/// <summary>
		/// The extension of database snapshot files, without the dot.
		/// </summary>
		public const string CompressedFileExtension = "snp";
	}
}
