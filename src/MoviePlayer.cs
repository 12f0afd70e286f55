/*
 * Builds, once, a static list of movie name and subtitle pairs from the "# movies" text section.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//reads the text resource and fills the container

public class SubtitledMovie
{
	public string movie_name;
	public string subtitle_text;
}

public class MoviePlayer 
{
	public static List<SubtitledMovie> movies = new List<SubtitledMovie>();
	public static bool init= false;
	
	static MoviePlayer movie_player;
	
	public static void Init()
	{
		if(!init)
		{
			init = true;
			// Lines come wrapped to 100 characters; null means no file was found, leaving movies
			// empty.
			List<string> l = ReadFile.initList("# movies", "texts_Common_EN", 100);
			if(l != null)
			{
				char[] separator = {'\t'};
				for(int i = 0; i < l.Count; i++)
				{
					string[] metatext = l[i].Split(separator);
					List<string> s_list = new List<string>();
					foreach(string s in metatext)
               		{
						if(s.Length > 0)
						{
                    		s_list.Add(s);
						}
                	}
					SubtitledMovie m = new SubtitledMovie();
					// Piece 0 is skipped; e.g. "m1\t\tintro\tHello" gives name "intro" and
					// subtitle "Hello".
					if(s_list.Count > 1)
					{
						m.movie_name = s_list[1];
					}
					if(s_list.Count > 2)
					{
						m.subtitle_text = s_list[2];
					}
					movies.Add(m);
				}
			}
		}
	}
}
