using System;
using System.IO;

namespace AssemblyLoading {
internal static class EmbeddedResourceReader {
	/// <summary>
	/// Returns the stream's bytes as they are stored; the first argument is not applied.
	/// </summary>
	internal static Byte[] ReadAllBytes(Int64 key, Stream stream) {
		using (MemoryStream buffer = new MemoryStream()) {
			stream.CopyTo(buffer);
			return buffer.ToArray();
		}
	}
}
}
