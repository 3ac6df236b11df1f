/*
 * Wraps PlayerPrefs so that key names and values are both stored DES-encrypted and Base64-encoded,
 * with typed setters and getters for bool, int, float and string. Each public call that touches an
 * entry first puts the plain key name into the static DESKey, which EncryptDES and DecryptDES
 * read, so the name is the key material for its own entry while the IV comes from Data.MAC. A
 * given name always encrypts to the same text, so a getter finds the entry its setter wrote.
 * Getters absorb decryption and parse failures and return 0, false, an empty string or the
 * caller's default.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;


public class PlayerPrefSec : MonoBehaviour
{
   /// <summary>
   /// Set by every entry method just before encrypting or decrypting; the crypto helpers read it
   /// instead of taking the key as a parameter.
   /// </summary>
   public static string DESKey;
   public static string valueStr;
   /// <summary>
   /// Assigned once by the static initializer, so later changes to Data.MAC do not change the IV
   /// used here.
   /// </summary>
   private static string DESIV  = Data.MAC;
     
   public static void SetBoolean(string keyName,bool boolValue)
   {
       DESKey = keyName;
       keyName = EncryptDES(keyName);
       // Booleans are stored as the encrypted text of "1" or "0".
       valueStr = EncryptDES(""+(boolValue?"1":"0"));
        
       PlayerPrefs.SetString(keyName,valueStr);
   }
    
   public static bool GetBoolean(string keyName)
   {
       DESKey = keyName;
       keyName = EncryptDES(keyName);
       valueStr = PlayerPrefs.GetString(keyName);
       valueStr = DecryptDES(valueStr);
       try
       {
           // Any nonzero integer decodes to true. A missing entry reads as an empty string, which
           // fails int.Parse and returns false from the catch.
           return (int.Parse(valueStr) == 0) ? false : true;
       }
       catch (Exception exc)
       {
            return false;
       }
   }
   public static bool GetBoolean(string keyName,bool defValue)
   {
        DESKey = keyName;
       keyName = EncryptDES(keyName);
       valueStr = PlayerPrefs.GetString(keyName);
       valueStr = DecryptDES(valueStr);
       try
       {
           return (int.Parse(valueStr) == 0) ? false : true;
       }
       catch (Exception exc)
       {
            // Unlike the one-argument overload, this returns the caller's default when the entry
            // is missing or does not decode to an integer.
            return defValue;
       }
   }
   public static void SetInt(string keyName,int intValue)
   {
       DESKey = keyName;
       keyName = EncryptDES(keyName);
       valueStr = EncryptDES(intValue + string.Empty);
       PlayerPrefs.SetString(keyName,valueStr);
   }

   public static int GetInt(string keyName)
   {
       DESKey = keyName;
       keyName = EncryptDES(keyName);
      // The existence test uses the encrypted name, since that is the key SetInt stored under.
      if (!PlayerPrefs.HasKey(keyName))
      {
          return 0;
      }
      valueStr = PlayerPrefs.GetString(keyName);
      try
      {
         // DecryptDES returns an empty string on its own failures, which then fails int.Parse and
         // lands in this catch.
         valueStr = DecryptDES(valueStr);
         return int.Parse(valueStr);
      }
      catch (Exception exc)
      {
          return 0;
      } 
   }
    
   public static int GetInt(string keyName,int defValue)
   {
       DESKey = keyName;
       keyName = EncryptDES(keyName);
      if (!PlayerPrefs.HasKey(keyName))
      {
      return defValue;
      }
      valueStr = PlayerPrefs.GetString(keyName);
      try
      {
         valueStr = DecryptDES(valueStr);
         
         return int.Parse(valueStr);

      }
      catch (Exception exc)
      {
          return defValue;
      }
        
   }
    
    public static void SetFloat(string keyName, float floatValue)
    {
      DESKey = keyName;
		// The value is encrypted before the name here; both use the same DESKey, so the order does
		// not change what is stored.
		valueStr = EncryptDES(floatValue + string.Empty);
        keyName = EncryptDES(keyName);
        PlayerPrefs.SetString(keyName,valueStr);
        
    }
    
    public static float GetFloat(string keyName)
   {
       DESKey = keyName;
       keyName = EncryptDES(keyName);
      if (!PlayerPrefs.HasKey(keyName))
      {
      return 0;
      }
      valueStr = PlayerPrefs.GetString(keyName);
      try
      {
         valueStr = DecryptDES(valueStr);
         
         // Parses text written by floatValue + string.Empty; both follow the current culture's
         // number format.
         return float.Parse(valueStr);
      }
      catch (Exception exc)
      {
          return 0;
      } 
        
   }
   
   public static float GetFloat(string keyName,float defValue)
   {
       DESKey = keyName;
       keyName = EncryptDES(keyName);
      if (!PlayerPrefs.HasKey(keyName))
      {
      return defValue;
      }
      valueStr = PlayerPrefs.GetString(keyName);
      try
      {
         valueStr = DecryptDES(valueStr);
         
         return float.Parse(valueStr);
      }
      catch (Exception exc)
      {
          return defValue;
      } 
        
   }
    
   public static void SetString(string keyName,string stringValue)
   {
	    DESKey = keyName;
		valueStr = EncryptDES(stringValue);
       keyName = EncryptDES(keyName);
      	PlayerPrefs.SetString(keyName,valueStr);

   }
    
   public static string GetString(string keyName)
   {
	    DESKey = keyName;
       keyName = EncryptDES(keyName);
      if (!PlayerPrefs.HasKey(keyName))
      {
      return string.Empty;
      }
      valueStr = PlayerPrefs.GetString(keyName);
      try
      {
	  		valueStr = DecryptDES(valueStr);
			// A value that fails to decrypt comes back from DecryptDES as an empty string rather
			// than reaching this catch.
			return valueStr;
      }
      catch (Exception exc)
      {
          return string.Empty;
      }   
   }
   public static string GetString(string keyName,string defValue)
   {
	    DESKey = keyName;
       keyName = EncryptDES(keyName);
      if (!PlayerPrefs.HasKey(keyName))
      {
      return defValue;
      }
      valueStr = PlayerPrefs.GetString(keyName);
      try
      {
	  		valueStr = DecryptDES(valueStr);
			return valueStr;
      }
      catch (Exception exc)
      {
          return defValue;
      }   
   }
    
    
   public static bool HasKey(string keyName)
   {
	    DESKey = keyName;
      	// Looks up the encrypted name, so a plain PlayerPrefs key with the same text is not found.
      	return PlayerPrefs.HasKey(EncryptDES(keyName));
   }
    
   public static void DeleteKey(string keyName)
   {
	    DESKey = keyName;
      	PlayerPrefs.DeleteKey(EncryptDES(keyName));
   }
    
    public static void DeleteAll()
    {
     	// Clears every PlayerPrefs entry, including ones not written through this class.
     	PlayerPrefs.DeleteAll();   
    }
    
    public static void Save()
    {
     PlayerPrefs.Save();   
    }

    public static string EncryptDES(string encryptString)
    {
        try
        {
            // The key is the first 8 characters of the name followed by a fixed padding text.
            // Names shorter than 8 characters are padded out to 8, and names sharing their first 8
            // characters share a key.
            byte[] rgbKey = Encoding.UTF8.GetBytes((DESKey+"UnityKey").Substring(0, 8));
            byte[] rgbIV = Encoding.UTF8.GetBytes((DESIV+"UnityKey").Substring(0, 8));
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream,
              dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the final padded block; without it the output would lack its
            // last block.
            cStream.FlushFinalBlock();
            // Base64 turns the cipher bytes into text that PlayerPrefs.SetString can hold.
            return Convert.ToBase64String(mStream.ToArray());
        }
        catch (Exception exc)
        {
            return string.Empty;
        } 
    }
	
	public static string DecryptDES(string decryptString)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes((DESKey+"UnityKey").Substring(0, 8));
            byte[] rgbIV = Encoding.UTF8.GetBytes((DESIV+"UnityKey").Substring(0, 8));
            // Input that is not valid Base64 throws here and yields an empty string.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream,
                dCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch (Exception exc)
        {
            return string.Empty;
        }
    }
}
