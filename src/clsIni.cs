using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
/// \file clsIni.cs

/// This class is used for reading ini like files is like AutoIT or original Win32 API
/// \note for DEBUGGING, add "DEBUG" to project's settings / build / conditional compile symbols
public class clsIni
{
    ///  path of the file to access.
    public string fnIni;    //path of ini


/// <summary>
/// Shared by all instances; it sets the byte size of the buffer allocated for each section read.
/// </summary>
static uint MaxBufSize = 1024*128; //max bytes of a section -> 128KB is normally safe.

    //this class just connects to only C++ library, Win32's GetPrivateProfileString/Section
    [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
    private static extern long WritePrivateProfileString(string section,
        string key, string val, string filePath);
    [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
    private static extern int GetPrivateProfileString(string section,
            string key, string def, StringBuilder retVal,
        int size, string filePath);
    [DllImport("kernel32", EntryPoint = "GetPrivateProfileSection", CharSet = CharSet.Auto)]
    private static extern int GetPrivateProfileSection (
        string section,
        IntPtr lpReturnedString,
        uint nSize, //Tip : Make the initial buffer large enough for the expected return data.
                    //        Reallocate the buffer if the return value equals nSize - 2 .
        string filePath);

    /// <summary>
    /// Calls to this method are compiled away unless DEBUG is defined.
    /// </summary>
    [Conditional("DEBUG")]
    private void dbg(string s)
    {
    }

    public clsIni(string iniPath)
    {
        fnIni = iniPath;
    }

    static private string[] ConvertNullSeperatedStringToStringArray(
        IntPtr ptr, //pointer returned from GetPrivateProfileSection
        int valLength //return value of GetPrivateProfileSection
        )
    {
        // Copy the unmanaged null-separated array of 
        // strings into a managed String.
        string[] a;
        // The returned length counts the null after the last entry but not the final list
        // terminator; dropping one character keeps Split from yielding a trailing empty entry.
        if (valLength == 0)
        {
            a = new string[0];
        }
        else a = Marshal.PtrToStringAuto(ptr, valLength - 1).Split('\0');

        return a;
    }

    /// Writes a string to the file
    public long WriteStr(string section, string key, string value)
    {
        if (value == null)
        {
            // A null value is passed through unchanged, which removes the key instead of writing
            // text.
            return WritePrivateProfileString(section, key, value, fnIni);
        }
        else return WritePrivateProfileString(section, key, " " + value, fnIni);
        //value should start from "blank" otherwise the trailing whitespaces will be trimmed.
    }

    /// \brief Delete key in section.
    /// \param section The section which should contain the key.
    /// \param key The key you want to delete.
    public long DeleteKey(string section, string key)
    {
        return WritePrivateProfileString(section, key, null, fnIni);
    }

    /// \brief Delete whole section; section and keys.
    /// \param section The section for delect. The entire section, including all entries within the section, is removed.
    public void DeleteSection(string section)
    {
        // A null key removes the section together with all its entries.
        WritePrivateProfileString(section, null, string.Empty, fnIni);
    }

    /// \brief takes permanent file comment like in AutoIT to be cut off
    /// \param section see GetPrivateSection in Win32 API
    /// \param key see GetPrivateSection in Win32 API
    /// \param supportComment if true, returns string until ;
    /// \note 'takes permanent file comment' -> this means only single tailing comment after '=', not multi-line comment
    public string ReadStr(string section, string key,
        string def = null, int bufSize = 255, bool supportComment = true)
    {
        StringBuilder temp = new StringBuilder(bufSize);
        GetPrivateProfileString(section, key,
            def, temp,
            bufSize+1,
            fnIni);

        string str = temp.ToString();

        if (supportComment)
        {
            int i = str.IndexOf(';');
            if (i != -1)
            {
                // The value is trimmed only when a ';' is found, so values without a comment keep
                // their spacing. The cut is at the first ';' wherever it appears.
                str = str.Substring(0, i).Trim();
            }
        }

        return str;
    }

    /// \brief Read a whole section from ini file.
    /// \param sectName section name to read.
    /// \param dSec the dictionary to store the result.
    /// \param maxKeyLength If not 0, the longer part of the key than this value will be truncated. Value will be intact.
    /// \param cutComment If not false, the comments at the end of the line after unquoted ';' are truncated.
    /// Takes more time to process.
    /// \return True if succeeded.
    /// \note AutoIT limits keysize to around 256 internally. Longer keys extend to the next /r/n which messes up with the ini reading.
    public bool GetSection(string sectName, Dictionary<string, string> dSec,
        int maxKeyLength = 0, bool cutComment = true)
    {
        //===============GET ALL THE sectname's CONTENTS & EX)PLODE===========================    
        string[] parsed;
        // The buffer is freed in finally, so it is released even if the call or the split throws.
        IntPtr pReturnedString = Marshal.AllocCoTaskMem((int)MaxBufSize);
        int valLength = 0;
        try
        {
            // nSize counts characters, not bytes, so the byte buffer is divided by the character
            // size: 131072 bytes / 2 = 65536 characters when strings are Unicode.
            valLength = GetPrivateProfileSection(sectName, pReturnedString, MaxBufSize / (uint)Marshal.SystemDefaultCharSize, fnIni);
            parsed = ConvertNullSeperatedStringToStringArray(pReturnedString, valLength);
        }
        finally { Marshal.FreeCoTaskMem(pReturnedString); }

        //===============CREATE DICTIONARY====================================================
        dSec.Clear();
        // Zero characters means the section is empty or absent. The caller gets false and a single
        // ERR entry instead of an empty dictionary.
        if (valLength == 0) { dSec.Add("ERR", "Empty section [" + sectName + "] (or section name not found)"); return false; }

        string key, value;
        for (int i = 0; i < parsed.Length; i++)
        {
            //==============FEED THE DICTIONARY===========================================

            bool trunc = false;
            int eq = parsed[i].IndexOf('=');
            // Lines without '=' are skipped and never reach the dictionary.
            if (eq != -1)
            {
                key = parsed[i].Substring(0, eq);
                string fullKey = key;   //referred for message
                value = parsed[i].Substring(eq + 1);


                //---Truncate tail comment if applicable
                int tc = value.IndexOf(';');    //'tail ('is a) comment'
                if (!(tc == -1) & cutComment)
                {
                    value = value.Substring(0, tc).Trim(); //take '12 ' from the '12 ; "asdf" ' line
                }
                //---



                //--Check for exceeding key length
                if (maxKeyLength != 0)  //if a limit is explictly applied
                {
                    if (key.Length > maxKeyLength)
                    {
                        // With maxKeyLength 4, "LongKey" becomes "Long"; the value is left intact.
                        key = key.Substring(0, maxKeyLength);
                        trunc = true;
                    }
                }
                //--

                //add pair
                try
                {
                    // Add throws on a duplicate key, for example when two long keys cut to
                    // maxKeyLength share the same prefix. The dictionary is then emptied and holds
                    // only the ERR entry.
                    dSec.Add(key, value);
                }
                catch (Exception e)
                {
                    dSec.Clear();
                    string strMsg = "Could not read section [" + sectName + "] (trying to add key \"" + key + "\"): " + e.Message;
                    if (trunc)
                    {
                        strMsg += "\r\nNote that key \"" + fullKey + "\" has been cut to " + maxKeyLength + " characters.";
                    }
                    dSec.Add("ERR", strMsg); ;
                    return false;
                }

            }
        }

        return true;
    }
}
