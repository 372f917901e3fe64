using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Alvario.Common
{
    /// <summary>
    /// Keeps serialized objects in files of the Alvario folder under the user's application data.
    /// </summary>
    public class BinaryFile
    {
        private readonly string _folder =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Alvario");

        public static BinaryFile Instance { get; } = new BinaryFile();

        /// <summary>
        /// A file that was never written, or a missing folder, raises FileNotFoundException.
        /// </summary>
        public T ReadFromBinaryFile<T>(string fileName)
        {
            var path = Path.Combine(_folder, fileName);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No such file.", path);
            }

            using (var stream = File.OpenRead(path))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        public void WriteToBinaryFile<T>(string fileName, T value, bool append)
        {
            Directory.CreateDirectory(_folder);
            using (var stream = new FileStream(Path.Combine(_folder, fileName), append ? FileMode.Append : FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, value);
            }
        }
    }
}
