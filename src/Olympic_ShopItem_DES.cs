/*
 * Encrypts and decrypts byte buffers and files with one shared DES setup (ECB, PKCS7 padding) held
 * by a lazily created instance. WriteString and ReadString frame strings so that text decrypted by
 * Decrypt or FileOpenDecrypt reads back in the order it was written.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class Olympic_ShopItem_DES {
	
	private DESCryptoServiceProvider _desCrypto;
	
	protected Olympic_ShopItem_DES () {
		String tmp_key = "PLACEHLD";
		_desCrypto = new DESCryptoServiceProvider();
		_desCrypto.Mode = CipherMode.ECB;
		_desCrypto.Padding = PaddingMode.PKCS7;
		// DES needs an 8-byte key; ASCII gives one byte per character, and the same bytes become
		// the IV.
		_desCrypto.Key = ASCIIEncoding.ASCII.GetBytes(tmp_key);
		_desCrypto.IV = ASCIIEncoding.ASCII.GetBytes(tmp_key);
	}
	
	private static Olympic_ShopItem_DES s_instance = null;
	public static Olympic_ShopItem_DES Instance 
	{
		get {
			// The first access creates the instance, and later accesses reuse it.
			if (s_instance == null)
			{
				s_instance = new Olympic_ShopItem_DES();
			}
			
			return s_instance;
		}
	}

	public string ReadString(BinaryReader reader)
	{
       // The prefix counts UTF-8 bytes, not characters: "é" is written with a prefix of 2.
       int len = reader.ReadInt32();
       return Encoding.UTF8.GetString(reader.ReadBytes(len));
	}

    public void WriteString(BinaryWriter writer, string str)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        writer.Write(bytes.Length);
        writer.Write(bytes);
    }
    
    public void FileWriterEncrypt(string fileName, byte[] bytes)
    {
        using(FileStream fs = System.IO.File.Create(fileName)) {
            CryptoStream stream = new CryptoStream(fs, _desCrypto.CreateEncryptor(), CryptoStreamMode.Write);
            stream.Write(bytes, 0, bytes.Length);
            // This writes the last padded block. PKCS7 always pads, so 5 bytes become 8 and 8
            // bytes become 16.
            stream.FlushFinalBlock();
            stream.Close();
            stream = null;
        }
	}

	public MemoryStream Encrypt(byte[] bytes)
	{
        MemoryStream outStream = new MemoryStream();
        CryptoStream stream = new CryptoStream(outStream, _desCrypto.CreateEncryptor(), CryptoStreamMode.Write);
        stream.Write(bytes, 0, bytes.Length);
        stream.FlushFinalBlock();
        stream = null;

        // This rewinds the stream so callers read from the first byte.
        outStream.Seek(0, SeekOrigin.Begin);
        return outStream;
	}
	
	public MemoryStream FileOpenDecrypt(string fileName)
	{
        using (FileStream fs = System.IO.File.OpenRead(fileName))
        {
        	byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, (Int32)fs.Length);
            fs.Close();
			
			return Decrypt(bytes);
        }
	}
			
    public MemoryStream Decrypt(byte[] bytes)
    {
        MemoryStream outStream = new MemoryStream();
        CryptoStream stream = new CryptoStream(outStream, _desCrypto.CreateDecryptor(), CryptoStreamMode.Write);
        stream.Write(bytes, 0, bytes.Length);
        // This removes the padding, and it throws if the padding is invalid, as with a wrong key
        // or corrupt data.
        stream.FlushFinalBlock();
        stream = null;

        outStream.Seek(0, SeekOrigin.Begin);
        return outStream;
    }

}
