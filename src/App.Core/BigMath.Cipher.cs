/*
 * Encrypts and decrypts byte arrays, text and whole files with a cipher from CreateCipher in CBC
 * mode. The constructor fills four instance fields with key and IV strings from LookupObject. A
 * boolean useAlternate flag picks the primary or alternate key/IV pair, and each string becomes
 * bytes one char at a time through ToByte. File helpers read the whole file, copy it into a
 * MemoryStream and pass it to TransformStream to encrypt or DecryptStream to decrypt. Encryption
 * errors are shown with ShowMessage and rethrown, while DecryptStream catches every error and
 * returns a one-byte array.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Drawing;
using System.Windows.Media;
using System.IO;
using System.Data.SQLite;
using System.Media;
using System.Security.Cryptography;
using Application = System.Windows.Application;
using Point = System.Drawing.Point;
using Size = System.Windows.Size;
using System.CodeDom.Compiler;
using System.Management;
namespace App.Core
{
	sealed partial class BigMath
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void Initialize()
		{
			string text = (string)LookupObject(43970);
			if (GetLength(text) == 12)
				text = (string)Concatenate(text, LookupObject(44022));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public BigMath()
		{
			// InitializeRuntime runs before the first LookupObject call. TransformStream,
			// TransformBytes and DecryptStream read all four fields set below, and EncryptStream
			// reads the IV fields, so an instance must finish construction before any of them run.
			InitializeRuntime();
			primaryKeyText = LookupObject(44028);
			primaryIvText = LookupObject(44096);
			alternateKeyText = LookupObject(44132);
			alternateIvText = LookupObject(44200);
		}

		/// <summary>
		/// Encrypts the whole file at path with the pair chosen by useAlternate and returns the
		/// cipher bytes; the file itself is only read. FileShare.Read lets other readers keep the
		/// file open at the same time.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public byte[] LoadCipherFile(string path, bool useAlternate)
		{
			byte[] fileBytes;
			MemoryStream memoryStream;
			using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				fileBytes = new byte[GetStreamLength(fileStream)];
				ReadBuffer(fileStream, fileBytes, 0, fileBytes.Length);

				memoryStream = new MemoryStream();
				// The copy is made inside the using block while fileBytes is filled, and the
				// MemoryStream outlives the FileStream so it can be passed on after the file is
				// closed.
				WriteBuffer(memoryStream, fileBytes, 0, fileBytes.Length);
			}

			return TransformStream(memoryStream, useAlternate);
		}

		/// <summary>
		/// Encodes text with GetUnicodeEncoding, encrypts it with the alternate key/IV pair and
		/// writes the result to path. FileMode.Create truncates any existing file.
		/// ReadEncryptedText reverses this with the same pair and encoding.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteEncryptedFile(string text, string path)
		{
			byte[] textBytes = (byte[])GetEncodedBytes(GetUnicodeEncoding(), text);

			MemoryStream memoryStream = new MemoryStream();
			WriteBuffer(memoryStream, textBytes, 0, textBytes.Length);

			byte[]
				encryptedBytes = TransformStream(memoryStream, true);

			// The parent directory is created first, so FileMode.Create below does not fail when
			// the folder is missing.
			CreateDirectoryPath(ParentDirectory(path));
			using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
			WriteBuffer(fileStream, encryptedBytes, 0, encryptedBytes.Length);
		}

		/// <summary>
		/// Matches WriteEncryptedFile: reads every byte, decrypts with the alternate pair and
		/// decodes with the same encoding. When decryption fails, DecryptStream returns a one-byte
		/// array, so the string is decoded from that array and no exception reaches the caller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ReadEncryptedText(string path)
		{
			byte[] fileBytes;
			using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				fileBytes = new byte[GetStreamLength(fileStream)];
				ReadBuffer(fileStream, fileBytes, 0, fileBytes.Length);
			}

			MemoryStream memoryStream = new MemoryStream();
			WriteBuffer(memoryStream, fileBytes, 0, fileBytes.Length);

			byte[] decryptedBytes = DecryptStream(memoryStream, true);
			return (string)DecodeBytes(GetUnicodeEncoding(), decryptedBytes, 0, decryptedBytes.Length);
		}

		/// <summary>
		/// Unlike the other file readers, the key comes from the caller, and the raw buffer goes
		/// straight to Decrypt without a MemoryStream copy.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public byte[] DecryptFileBytes(string path, byte[] key)
		{
			byte[] fileBytes;
			using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				fileBytes = new byte[GetStreamLength(fileStream)];
				ReadBuffer(fileStream, fileBytes, 0, fileBytes.Length);
			}

			return Decrypt(fileBytes, key);
		}

		/// <summary>
		/// Encrypts the contents of input with the selected pair. Each char of the key and IV
		/// strings becomes one byte, so a 32-char key string yields a 32-byte key and a 16-char IV
		/// string a 16-byte IV. The string lengths therefore set the key and IV sizes, and these
		/// must suit the cipher that CreateCipher returns.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public byte[] TransformStream(MemoryStream input, bool useAlternate)
		{
			int i = 0;
			try
			{
				string keyString = (string)primaryKeyText;
				string ivString = (string)primaryIvText;
				if (useAlternate)
				{
					keyString = (string)alternateKeyText;
					ivString = (string)alternateIvText;
				}

				byte[] keyBytes = new byte[GetLength(keyString)];
				for (int index = 0; index < GetLength(keyString); index++)
					keyBytes[index] = ToByte(GetCharAt(keyString, index));

				byte[] ivBytes = new byte[GetLength(ivString)];
				for (int index = 0; index < GetLength(ivString); index++)
					ivBytes[index] = ToByte(GetCharAt(ivString, index));

				SymmetricAlgorithm algorithm = (SymmetricAlgorithm)CreateCipher();
				SetCipherMode(algorithm, CipherMode.CBC);
				ICryptoTransform transform = (ICryptoTransform)BuildEncryptor(algorithm, keyBytes, ivBytes);

				using (MemoryStream outputStream = new MemoryStream())
				using (CryptoStream cryptoStream = new CryptoStream(outputStream, transform, CryptoStreamMode.Write))
				{
					// The whole input is taken as one array and written in a single call.
					// outputStream is read only after FinishCryptoStream runs, because a
					// write-mode CryptoStream emits its last padded block only when the stream is
					// finished.
					byte[] inputBytes = (byte[])GetStreamBytes(input);
					WriteBuffer(cryptoStream, inputBytes, 0, inputBytes.Length);
					FinishCryptoStream(cryptoStream);
					byte[] result = (byte[])GetStreamBytes(outputStream);
					CloseStream(outputStream);
					CloseStream(cryptoStream);
					return result;
				}
			}
			catch (Exception ex)
			{
				// Reporting has its own try, so a failure while showing the message cannot replace
				// the original exception. The bare throw then rethrows that exception with its
				// stack trace intact.
				try
				{
					ShowMessage(ConcatenateFour(LookupObject(44236), i.ToString(), LookupObject(30800), ex.ToString()));
				}
				catch
				{ }
				throw;
			}
		}

		/// <summary>
		/// Runs the same pipeline as TransformStream but reads no fields; key and IV both come from
		/// the caller. The parameters arrive as data, iv, key, while BuildEncryptor is given key
		/// before iv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public byte[] EncryptBytes(byte[] data, byte[] iv, byte[] key)
		{
			try
			{
				SymmetricAlgorithm algorithm = (SymmetricAlgorithm)CreateCipher();
				SetCipherMode(algorithm, CipherMode.CBC);
				ICryptoTransform transform = (ICryptoTransform)BuildEncryptor(algorithm, key, iv);

				using (MemoryStream outputStream = new MemoryStream())
				using (CryptoStream cryptoStream = new CryptoStream(outputStream, transform, CryptoStreamMode.Write))
				{
					WriteBuffer(cryptoStream, data, 0, data.Length);
					FinishCryptoStream(cryptoStream);
					byte[] result = (byte[])GetStreamBytes(outputStream);
					CloseStream(outputStream);
					CloseStream(cryptoStream);
					return result;
				}
			}
			catch (Exception ex)
			{
				try
				{
					ShowMessage(ConcatenateFour(LookupObject(44236), 0.ToString(), LookupObject(30800), ex.ToString()));
				}
				catch
				{ }
				throw;
			}
		}

		/// <summary>
		/// Byte-array twin of TransformStream, with the same pair selection and per-char
		/// conversion. The difference is that data is written to the CryptoStream directly instead
		/// of being pulled from a MemoryStream.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public byte[] TransformBytes(byte[] data, bool useAlternate)
		{
			int i = 0;
			try
			{
				string keyString = (string)primaryKeyText;
				string ivString = (string)primaryIvText;
				if (useAlternate)
				{
					keyString = (string)alternateKeyText;
					ivString = (string)alternateIvText;
				}

				byte[] keyBytes = new byte[GetLength(keyString)];
				for (int index = 0; index < GetLength(keyString); index++)
					keyBytes[index] = ToByte(GetCharAt(keyString, index));

				byte[] ivBytes = new byte[GetLength(ivString)];
				for (int index = 0; index < GetLength(ivString); index++)
					ivBytes[index] = ToByte(GetCharAt(ivString, index));

				SymmetricAlgorithm algorithm = (SymmetricAlgorithm)CreateCipher();
				SetCipherMode(algorithm, CipherMode.CBC);
				ICryptoTransform transform = (ICryptoTransform)BuildEncryptor(algorithm, keyBytes, ivBytes);

				using (MemoryStream outputStream = new MemoryStream())
				using (CryptoStream cryptoStream = new CryptoStream(outputStream, transform, CryptoStreamMode.Write))
				{
					WriteBuffer(cryptoStream, data, 0, data.Length);
					FinishCryptoStream(cryptoStream);
					byte[] result = (byte[])GetStreamBytes(outputStream);
					CloseStream(outputStream);
					CloseStream(cryptoStream);
					return result;
				}
			}
			catch (Exception ex)
			{
				try
				{
					ShowMessage(ConcatenateFour(LookupObject(44236), i.ToString(), LookupObject(30800), ex.ToString()));
				}
				catch
				{ }
				throw;
			}
		}

		/// <summary>
		/// Mixes its sources: the key comes from the caller, while the IV is still taken from the
		/// primary or alternate field. Decrypting the result therefore needs that same key and the
		/// stored IV selected by the same flag.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public byte[] EncryptStream(MemoryStream input, byte[] key, bool useAlternate)
		{
			try
			{
				string ivString = (string)primaryIvText;
				if (useAlternate)
				{
					ivString = (string)alternateIvText;
				}

				byte[] ivBytes = new byte[GetLength(ivString)];
				for (int index = 0; index < GetLength(ivString); index++)
					ivBytes[index] = ToByte(GetCharAt(ivString, index));

				SymmetricAlgorithm algorithm = (SymmetricAlgorithm)CreateCipher();
				SetCipherMode(algorithm, CipherMode.CBC);
				ICryptoTransform transform = (ICryptoTransform)BuildEncryptor(algorithm, key, ivBytes);

				using (MemoryStream outputStream = new MemoryStream())
				using (CryptoStream cryptoStream = new CryptoStream(outputStream, transform, CryptoStreamMode.Write))
				{
					byte[] inputBytes = (byte[])GetStreamBytes(input);
					WriteBuffer(cryptoStream, inputBytes, 0, inputBytes.Length);
					FinishCryptoStream(cryptoStream);
					byte[] result = (byte[])GetStreamBytes(outputStream);
					CloseStream(outputStream);
					CloseStream(cryptoStream);
					return result;
				}
			}
			catch (Exception ex)
			{
				try
				{
					ShowMessage(ConcatenateFour(LookupObject(44236), 0.ToString(), LookupObject(30800), ex.ToString()));
				}
				catch
				{ }
				throw;
			}
		}

		/// <summary>
		/// Decrypting counterpart of LoadCipherFile. It reads the whole file into a MemoryStream in
		/// the same way and returns whatever DecryptStream produces, including its one-byte result
		/// on failure.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public byte[] ReadDecryptedFile(string path, bool useAlternate)
		{
			byte[] fileBytes;
			MemoryStream memoryStream;
			using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				fileBytes = new byte[GetStreamLength(fileStream)];
				ReadBuffer(fileStream, fileBytes, 0, fileBytes.Length);

				memoryStream = new MemoryStream();
				WriteBuffer(memoryStream, fileBytes, 0, fileBytes.Length);
			}

			return DecryptStream(memoryStream, useAlternate);
		}

		/// <summary>
		/// Decrypts input with the selected pair through BuildDecryptor. Any exception in the try
		/// block is caught here, such as bad padding from a wrong key or damaged data, and nothing
		/// is reported or rethrown.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public byte[] DecryptStream(MemoryStream input, bool useAlternate)
		{
			try
			{
				// Key and IV are chosen by two separate checks on the same flag, so both always
				// come from the same pair.
				string keyString = (string)primaryKeyText;
				if (useAlternate)
				{
					keyString = (string)alternateKeyText;
				}

				string ivString = (string)primaryIvText;
				if (useAlternate)
				{
					ivString = (string)alternateIvText;
				}

				byte[] keyBytes = new byte[GetLength(keyString)];
				for (int index = 0; index < GetLength(keyString); index++)
					keyBytes[index] = ToByte(GetCharAt(keyString, index));

				byte[] ivBytes = new byte[GetLength(ivString)];
				for (int index = 0; index < GetLength(ivString); index++)
					ivBytes[index] = ToByte(GetCharAt(ivString, index));

				SymmetricAlgorithm algorithm = (SymmetricAlgorithm)CreateCipher();
				SetCipherMode(algorithm, CipherMode.CBC);
				// The only setup difference from TransformStream is BuildDecryptor, so the
				// CryptoStream still runs in write mode and pushes plaintext into outputStream.
				ICryptoTransform transform = (ICryptoTransform)BuildDecryptor(algorithm, keyBytes, ivBytes);

				using (MemoryStream outputStream = new MemoryStream())
				using (CryptoStream cryptoStream = new CryptoStream(outputStream, transform, CryptoStreamMode.Write))
				{
					byte[] inputBytes = (byte[])GetStreamBytes(input);
					WriteBuffer(cryptoStream, inputBytes, 0, inputBytes.Length);
					FinishCryptoStream(cryptoStream);
					byte[] result = (byte[])GetStreamBytes(outputStream);
					CloseStream(outputStream);
					CloseStream(cryptoStream);
					return result;
				}
			}
			catch
			{ }

			// Reached only when the try block threw, because it returns on success. The result is
			// a one-element array holding 0, and callers that need to detect failure must check
			// for it.
			return new byte[1];
		}

		static object LoadedValue;
		/// <summary>
		/// Key text used when useAlternate is false. The constructor sets it from LookupObject, and
		/// each char is converted to one key byte.
		/// </summary>
		object primaryKeyText;
		static bool IsLoaded;

		static object CachedKeyText;
		/// <summary>
		/// Key text used when useAlternate is true, converted per char in the same way as the
		/// primary key.
		/// </summary>
		object alternateKeyText;
		static bool IsKeyCached;

		static object DefaultPrefix;
		/// <summary>
		/// IV text for the primary pair. EncryptStream also reads it when its flag is false.
		/// </summary>
		object primaryIvText;
		static bool UseFallback;

		static object InitialValue;
		/// <summary>
		/// IV text for the alternate pair. EncryptStream also reads it when its flag is true, even
		/// though it takes its key from the caller.
		/// </summary>
		object alternateIvText;
		static bool IsInitialized;

		static object SuffixText;
		static bool IsSealed;

		static object HeaderText;
		static bool IsCompressed;

		static object FooterText;
		static bool IsVerified;

		static object KeyValue;
		static bool IsKeyReady;

		static object IvText;
		static bool IsIvReady;

		static object PassPhrase;
		static bool IsPassPhraseSet;

		static object ResultText;
		static bool IsResultReady;

		static object StatusText;
		static bool IsStatusSet;

		static object ErrorText;
		static bool HasError;

		static object TemplateText;
		static bool IsTemplateSet;
	}
}
