/*
 * Reads named sections of a localized text file once into lists of header-and-text lines, and
 * hands out lines by list index and line index, optionally wrapped to a line width. Init fills the
 * shared list of lists in a fixed order, so a list index is the position of its section in Init;
 * each lookup calls Init first, so no separate setup call is needed. Lookups check the list index
 * and give back an empty string, or null for list results, when it is out of range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// a text line with its header
public class TextLine
{
    /// <summary>
    /// First tab- or space-separated token of the source line, as split off by
    /// ReadFile.FormatBlock.
    /// </summary>
    public string header = null;
    /// <summary>
    /// Rest of the source line, with runs of tabs and spaces merged into single spaces.
    /// </summary>
    public string text = null;
}

/// <summary>
/// Localizable text system
///
/// The text file is split in sections, each starting with a
/// header line like "# common" and ending with a line
/// containing "****".
/// Every line of a section holds a header token followed by
/// the text itself.
///
/// When the text is loaded, tabs and spaces are merged
/// in single spaces again; when it is retrieved, the text is
/// split in lines of the requested length.
///
/// </summary>
public class GameTexts : MonoBehaviour
{
    static bool init = false;

    /// <summary>
    /// Casts to list index 9, which Init fills from the "# credits" section.
    /// </summary>
    public enum GameTextType { GameTextType_Menu = 9 }
    /// <summary>
    /// One list per section, indexed by the order Init adds them; list_idx in the lookups is an
    /// index into this.
    /// </summary>
    static List<List<TextLine> > lists = new List<List<TextLine>>();
    
    public static List<TextLine> CreateList(string start, string end)
    {
        List<TextLine> ret = new List<TextLine>();

        // Collects the lines after the first line containing start, up to but not including the
        // next line containing end; nothing found gives an empty list, not null.
        List<string> raw_list = ReadFile.ReadBlock("texts_Common_EN", start, end);
        if(raw_list.Count > 0)
        {
            for(int i = 0; i < raw_list.Count; i++)
            {
                TextLine t = new TextLine();
                // Splits each raw line into header and text; e.g. "t1\tHello   world" gives header
                // "t1" and text "Hello world".
                t.text = ReadFile.FormatBlock(raw_list[i], out t.header);
                ret.Add(t);
            }
        }

        return ret;
    }

    public static void Init()
    {
        if(!init)
        {
            // Set first so the loading below runs once; the fixed order of the sections fixes
            // their list indices, from common at 0 to hud_items at 10.
            init = true;

            List<TextLine> list = CreateList("# common", "****");
            lists.Add(list);

            list = CreateList("# clicks", "****");
            lists.Add(list);

            list = CreateList("# help", "****");
            lists.Add(list);

            list = CreateList("# conversations", "****");
            lists.Add(list);

            list = CreateList("# goals", "****");
            lists.Add(list);

            list = CreateList("# tutorial", "****");
            lists.Add(list);

            list = CreateList("# level_name", "****");
            lists.Add(list);

            list = CreateList("# ability", "****");
            lists.Add(list);

            list = CreateList("# movies", "****");
            lists.Add(list);

            list = CreateList("# credits", "****");
            lists.Add(list);

            list = CreateList("# hud_items", "****");
            lists.Add(list);
        }
    }
        
    static string GetText(List<string> list, int id, int length)
    {
        Init();
        if(list == null || id < 0 || id >= list.Count)
        {
            return System.String.Empty;
        }
        return ReadFile.SplitString(list[id], length);
    }
    
    static string GetText(List<string> list, int id, int length, out int line_count)
    {
        Init();
        if(list == null || id < 0 || id >= list.Count)
        {
            line_count = 0;
            return System.String.Empty;
        }        
        return ReadFile.SplitString(list[id], length, out line_count);
    }
        
    static List<string> GetTextList(List<string> list, int id, int length)
    {
        Init();
        if(list == null || id < 0 || id >= list.Count)
        {
            return null;
        }        
        
        List<string> ret = new List<string>();
        ReadFile.addnewline(ret, list[id], length, 0);
        return ret;
    }
	
    // every '@' in the text of the line is replaced with replace_at
    // before the text is split
    public static string GetText(int list_idx, int id, int length, string replace_at)
	{
		Init();
		if(list_idx < 0 || list_idx >= lists.Count)
		{
			return System.String.Empty;
		}
		List<TextLine> list = lists[list_idx];
		if(id < 0 || id >= list.Count)
        {
            return System.String.Empty;
        }
		
		// e.g. replace_at "Bob" turns "Hi @!" into "Hi Bob!" before it is wrapped to length.
		return ReadFile.SplitString(list[id].text, length, replace_at);
	}
	
	public static string GetText( GameMessage msg )
	{
		return GetText( msg.list_idx, msg.msg_idx, msg.text_length);
	}
	
    public static string GetText(int list_idx, int id, int length)
	{
        Init();
        if(list_idx < 0 || list_idx >= lists.Count)
        {
			return System.String.Empty;
        }
        List<TextLine> list = lists[list_idx];
        if(id < 0 || id >= list.Count)
        {
            return System.String.Empty;
        }		
        return ReadFile.SplitString(list[id].text, length);
	}
    
    public static string GetText(int list_idx, int id)
    {
        // Defaults to a wrap width of 30 characters.
        return GetText(list_idx, id, 30);
    }

    public static string GetText(GameTextType type, int id, int length)
    {
        return GetText((int)type, id, length);
    }

    public static List<TextLine> GetFullTextList(GameTextType type)
    {
        return GetFullTextList((int)type);
    }

    public static string GetText(int list_idx, int id, int length, out int line_count)
    {
        Init();
        if(list_idx < 0 || list_idx >= lists.Count)
        {
            line_count = 0;
            return System.String.Empty;
        }
        List<TextLine> list = lists[list_idx];
        if(id < 0 || id >= list.Count)
        {
            line_count = 0;
            return System.String.Empty;
        }
        // line_count is the number of wrapped lines, and 0 on a bad index.
        return ReadFile.SplitString(list[id].text, length, out line_count);
    }
    
    public static List<string> GetTextList(int list_idx, int id, int length)
    {
        Init();
        if(list_idx < 0 || list_idx >= lists.Count)
        {
            return null;
        }
        List<TextLine> list = lists[list_idx];
        if(id < 0 || id >= list.Count)
        {
            return null;
        }
        List<string> ret = new List<string>();
        // Fills ret with the wrapped pieces rather than one newline-joined string; each break
        // falls on a tab or space, preferring the latest one under length, and if no set of breaks
        // keeps every piece within length, ret stays empty.
        ReadFile.addnewline(ret, list[id].text, length, 0);
        return ret;
    }
    
    public static string GetHeaderText(int list_idx, int id)
    {
        Init();
        if(list_idx < 0 || list_idx >= lists.Count)
        {
            return System.String.Empty;
        }
        List<TextLine> list = lists[list_idx];
		// Returns the token that led the line in the text file.
		return list[id].header;
    }	
	
    public static string GetFullText(int list_idx, int id)
    {
        Init();
        if(list_idx < 0 || list_idx >= lists.Count)
        {
            return System.String.Empty;
        }
        List<TextLine> list = lists[list_idx];
		return list[id].text;
    }
    
    public static List<TextLine> GetFullTextList(int list_idx)
    {
        Init();
        if(list_idx < 0 || list_idx >= lists.Count)
        {
            return null;
        }
		// Returns the stored list itself, so changes the caller makes to it show in later lookups.
		return lists[list_idx];
    }
}
