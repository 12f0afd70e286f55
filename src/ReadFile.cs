using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class ReadFile : MonoBehaviour
{	
    public static List<string> ReadBlock(string path, string start, string end)
    {
        List<string> ret = new List<string>();
        // The folder comes from the system language; if that file is missing, the English one is
        // used, and an empty list is returned if both are missing.
        string fullpath = "Localization/" + Application.systemLanguage.ToString() + "/" + path;
        TextAsset text_file = (TextAsset) Resources.Load (fullpath, typeof(TextAsset));
        if (text_file == null) 
        {                 	
            Debug.Log("text file " + path + " not found in " + fullpath);
            fullpath = "Localization/English/" + path;
            text_file = (TextAsset) Resources.Load (fullpath, typeof(TextAsset));
            if (text_file == null) {
                return ret;
            }
            Debug.Log("loaded default english file " + fullpath);            
        }
        
        StringReader reader = new StringReader( text_file.text );
        bool start_flag = false;
        string line;
        while( (line = reader.ReadLine()) != null ) 
        {
            if(!start_flag)
            {
                // Matching is by substring, so the first line that contains start opens the
                // section, and the header line itself is not returned.
                if(line.Contains(start))
                {
                    start_flag = true;
                }                        
            }else
            {
                // A section that is never closed reads to the end of the file.
                if(line.Contains(end))
                {
                    break;                            
                }else
                {
                    ret.Add(line);
                }                        
            }
        }
        return ret;
    }
    
    static bool IsSplitCorrect(string split, char[] delimiters)
    {
        // empty strings are due to repeated delimiters
        // delimiter based strings are due to our formatting
        // at the beginning of block function
        if(split.Length == 0)
        {
            return false;
        }
        foreach(char c in delimiters)
        {
            string delimiter_string = c.ToString();
            if(delimiter_string == split)
            {
                return false;
            }
        }
        return true;
    }
    
    public static string FormatBlock(string s, out string header)
    {
        // when loading a string from the file, we separate the header
        // (the first token) from the text itself
        char[] separator = {'\t', ' '};
        string[] metatext = s.Split(separator);
        string text = string.Empty;
        // Token 0 is the header. A text empty after the header gives an empty string.
        for(int i = 1; i < metatext.Length; i++)
        {
            // capture the repeated whitespace characters
            if(!IsSplitCorrect(metatext[i], separator))
            {
                continue;
            }
            text += metatext[i];

            // A space is added after every token except the last raw one, so a trailing skipped
            // token can still leave a trailing space.
            if(i < metatext.Length - 1)
            {
                text += " ";
            }
        }
        if(metatext.Length > 0)
        {
            header = metatext[0];
        }else
        {
            header = string.Empty;
        }
        return text;
    }
    
    public static string SplitString(string s, int length, string replace_at)
    {
        string new_string = string.Empty;
        int count = 0;
        for(int i = 0; i < s.Length; i++)
        {
            if(s[i] == '@')
            {
                // if the char obtained is @, replace it with
                // the string given
                new_string += replace_at;
                count += replace_at.Length;
            }else
            {
                new_string += s[i];
                count++;
            }
        }
        // The count tracked above is never used; only the replaced string is wrapped.
        return SplitString(new_string, length);
    }
        
    public static string SplitString(string s, int length)
    {
        List<string> ts = new List<string>();
        addnewline (ts, s, length, 0);
        
        string all_lines = string.Empty;
        for(int i = 0; i < ts.Count - 1; i++)
        {
            all_lines += ts[i];
            all_lines += "\n";
        }
        if(ts.Count > 0)
        {
            all_lines += ts[ts.Count - 1];
        }else
        {
            // Splitting does not fail on an empty input, because addnewline always keeps a short
            // string.
            Debug.Log("error string " + s + " " + all_lines);
        }
        return all_lines;
    }

    public static string SplitString(string s, int length, out int line_count)
    {
        List<string> ts = new List<string>();
        addnewline (ts, s, length, 0);
        
        string all_lines = string.Empty;
        for(int i = 0; i < ts.Count - 1; i++)
        {
            all_lines += ts[i];
            all_lines += "\n";
        }
        if(ts.Count > 0)
        {
            all_lines += ts[ts.Count - 1];
        }else
        {
            Debug.Log("error string " + s + " " + all_lines);
        }
        // Zero when no split was found.
        line_count = ts.Count;
        return all_lines;
    }
    
    public static List<string> initList(string start_id, string path, int length)
    {
        List<string> ret = new List<string>();
        
        string fullpath = "Localization/" + Application.systemLanguage.ToString() + "/" + path;
        TextAsset text_file = (TextAsset) Resources.Load (fullpath, typeof(TextAsset));
        if (text_file == null) 
        {                 	
            Debug.Log("text file " + path + " not found in " + fullpath);
            fullpath = "Localization/English/" + path;
            text_file = (TextAsset) Resources.Load (fullpath, typeof(TextAsset));
            if (text_file == null) {
                return null;
            }
            Debug.Log("loaded default english file " + fullpath);            
        }

        string end_id = "****";

        populatelist (text_file.text, ret, start_id, end_id, length);
        
        text_file = null;
        
        return ret;
    }
    
    public static void populatelist(string text_file, List<string> ls, string begin, string end, int length) 
    {
        // begin and end define the section being parsed
        // read all the file
        string line;
        bool begin_read = false;
        StringReader reader = new StringReader( text_file );
        while( (line = reader.ReadLine()) != null ) 
        {
            if(begin_read)
            {
                // lines after the start and not end are added to the list
                if(!line.Contains(end))
                {
                    ls.Add(line);
                }
            }
            
            if(line.Contains(begin))
            {
               begin_read = true;
                continue;
            }
            if(begin_read && line.Contains(end))
            {
                begin_read = false;
                break;
            }
        }
        // gets the texts readed and splits them according to the buffer lenght
        for(int i = 0; i < ls.Count; i++)
        {
           ls[i] = MakeString(ls[i], length);
        }
    } 
    
    static string MakeString( string in_string, int len ) 
    {
        // this function adds a newline when the end of the
        // line length is reached:
        // the string is divided in lines and connected again        
       List<string> ls = new List<string>();       
       addnewline (ls, in_string, len, 0 );       
       string out_string = string.Empty;
        for(int i = 0; i < ls.Count - 1; i++)
        {            
            out_string += ls[i];
            out_string += "\n";
        }        
        if(ls.Count > 0)
        {
            out_string += ls[ls.Count - 1];
        }
        return out_string;
    }
 
    // returns true if the string is separated correctly
    public static bool addnewline( List<string> ls, string st, int len, int start ) 
    {
        int i;
        
        // A string no longer than len is kept whole. With len 5, "ab cd ef" becomes "ab cd" then
        // "ef".
        if(len >= st.Length)
        {
            ls.Insert( start, st );
            return true;
        }
        
        // This searches back from index len-1 for the last space or tab and splits there, dropping
        // that character.
        for( i = len - 1; i >= 0; i-- ) 
        {
            if( st[i] == ' ' || st[i] == '\t' )
            {
                string temp = st.Substring(0, i);
                ls.Insert( start++, temp );
                string temp_rest = st.Substring(i+1);
                // If the rest cannot be split, this piece is taken out again and the loop tries
                // an earlier space, so a failed split leaves the list as it was.
                if(addnewline(ls, temp_rest, len, start))
                {
                    return true;
                }
                ls.RemoveAt( --start );
            }
        }        
        //excute if (space not exist)
        return false;
    }
}
