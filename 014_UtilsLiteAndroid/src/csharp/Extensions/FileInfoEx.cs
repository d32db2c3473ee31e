namespace UtilsLite.Extensions {
  using System.IO;
  using System.Security.Cryptography;

  using UtilsLite.Diagnostics;

  public static class FileInfoEx {

    public static string GetNameWithoutExtension(this FileInfo self) {

      Check.That<PreCondition>()
        .WithId("710102000822")
        .IsNotNull(self);

      var name = self.Name;
      var extension = self.Extension;

      return name.Substring(0, name.Length - extension.Length);
    }

    public static bool RemoveAttribute(this FileInfo self, FileAttributes attribute) {

      Check.That<PreCondition>()
        .WithId("710102000823")
        .IsNotNull(self);

      self.Refresh();

      if (self.Exists && EnumHelper<FileAttributes>.HasBitSet(self.Attributes, attribute)) {
        self.Attributes -= attribute;
        return true;
      }

      return false;
    }

    public static bool AddAttribute(this FileInfo self, FileAttributes attribute) {

      Check.That<PreCondition>()
        .WithId("710102000824")
        .IsNotNull(self);

      self.Refresh();

      if (self.Exists && !EnumHelper<FileAttributes>.HasBitSet(self.Attributes, attribute)) {
        self.Attributes = self.Attributes | attribute;
        return true;
      }

      return false;
    }

    // Calculates the md5 hash of the file.
    // NOTE: this method cannot be used in the Portable class-library.
    public static byte[] CalcMd5Hash(this FileInfo fileInfo) {
			// Create a fileStream for the file.
			var data = new byte[fileInfo.Length];

			using (var fileStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				fileStream.Read(data, 0, data.Length);
			}

			// Be aware that the method is creating a new instance of the algorithm.
			return (new MD5CryptoServiceProvider()).ComputeHash(data);
		}
  }
}
