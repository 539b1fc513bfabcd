/*
 * Maps a palette name to an ordered list of colour strings and returns an empty list for any name
 * it does not know. The one static method tests the name against a fixed sequence of candidates,
 * each produced by TextResources.DecodeText from an integer argument, and returns the list of the
 * first branch that matches. The colour entries are decoded the same way, so no name or colour
 * value appears as a literal here. The class keeps no fields and no cached tables: every call
 * decodes and compares again, and the result depends only on the argument and on what DecodeText
 * returns.
 */
using System.Collections.Generic;




namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Holds no state and has no instance members; its one method is static, so callers use it
	/// without creating an object.
	/// </summary>
	internal class PaletteProvider
	{

		/// <summary>
		/// Gets its result by a linear chain of if tests, compared top to bottom, where the first
		/// equal name returns at once and later branches are not evaluated. Each comparison uses
		/// the string equality operator, which is ordinal and case-sensitive, so a name differing
		/// only in letter case or surrounding spaces falls through to the empty result. A null
		/// argument matches no branch as long as the decoded candidates are non-null, and then also
		/// ends in the empty list. Sixteen branches return nine colours and the remaining
		/// twenty-three return six, so callers must not assume a fixed list length.
		/// </summary>
		public static List<string> getPaletteColors(string paletteName)
		{
			// Each test calls DecodeText before comparing, so a name near the bottom of the chain
			// pays for decoding every earlier candidate first; moving a branch changes only cost,
			// not which list a name gets, because no two name arguments in the chain are equal.
			if (paletteName == TextResources.DecodeText("", 62030))
			{
				// A fresh List is built on each call, so a caller that adds, removes or reorders
				// entries changes only its own copy and never the list a later call receives.
				return new List<string>()
				{
					TextResources.DecodeText("", 62766),
					TextResources.DecodeText("", 63456),
					TextResources.DecodeText("", 62999),
					TextResources.DecodeText("", 59637),
					TextResources.DecodeText("", 61688),
					TextResources.DecodeText("", 63011),
					TextResources.DecodeText("", 60790),
					TextResources.DecodeText("", 59008),
					TextResources.DecodeText("", 59380)
				};
			}
			// Entry order is kept exactly as written, so a caller that assigns colours by position
			// gets the first entry for its first item, the second for its second, and so on;
			// reordering the lines here changes which colour each item gets.
			if (paletteName == TextResources.DecodeText("", 61311))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 57352),
					TextResources.DecodeText("", 58544),
					TextResources.DecodeText("", 60059),
					TextResources.DecodeText("", 59389),
					TextResources.DecodeText("", 62926),
					TextResources.DecodeText("", 57947),
					TextResources.DecodeText("", 63160),
					TextResources.DecodeText("", 62163),
					TextResources.DecodeText("", 63265)
				};
			}
			if (paletteName == TextResources.DecodeText("", 57459))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61025),
					TextResources.DecodeText("", 62561),
					TextResources.DecodeText("", 61532),
					TextResources.DecodeText("", 62928),
					TextResources.DecodeText("", 61180),
					TextResources.DecodeText("", 60917),
					TextResources.DecodeText("", 60786),
					TextResources.DecodeText("", 61134),
					TextResources.DecodeText("", 59605)
				};
			}
			if (paletteName == TextResources.DecodeText("", 59161))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 62393),
					TextResources.DecodeText("", 61351),
					TextResources.DecodeText("", 58473),
					TextResources.DecodeText("", 59137),
					TextResources.DecodeText("", 61375),
					TextResources.DecodeText("", 59624),
					TextResources.DecodeText("", 61554),
					TextResources.DecodeText("", 63094),
					TextResources.DecodeText("", 60244)
				};
			}
			if (paletteName == TextResources.DecodeText("", 58583))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 62262),
					TextResources.DecodeText("", 60901),
					TextResources.DecodeText("", 60443),
					TextResources.DecodeText("", 57936),
					TextResources.DecodeText("", 61177),
					TextResources.DecodeText("", 63428),
					TextResources.DecodeText("", 59815),
					TextResources.DecodeText("", 61845),
					TextResources.DecodeText("", 60244)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62813))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 63540),
					TextResources.DecodeText("", 63080),
					TextResources.DecodeText("", 59401),
					TextResources.DecodeText("", 63404),
					TextResources.DecodeText("", 62070),
					TextResources.DecodeText("", 58641),
					TextResources.DecodeText("", 57991),
					TextResources.DecodeText("", 62890),
					TextResources.DecodeText("", 63013)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62867))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 60765),
					TextResources.DecodeText("", 58734),
					TextResources.DecodeText("", 62421),
					TextResources.DecodeText("", 61426),
					TextResources.DecodeText("", 63112),
					TextResources.DecodeText("", 59959),
					TextResources.DecodeText("", 58984),
					TextResources.DecodeText("", 62463),
					TextResources.DecodeText("", 60244)
				};
			}
			if (paletteName == TextResources.DecodeText("", 61713))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 59145),
					TextResources.DecodeText("", 62965),
					TextResources.DecodeText("", 59584),
					TextResources.DecodeText("", 59914),
					TextResources.DecodeText("", 62084),
					TextResources.DecodeText("", 63089),
					TextResources.DecodeText("", 61279),
					TextResources.DecodeText("", 61176),
					TextResources.DecodeText("", 58601)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62239))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61324),
					TextResources.DecodeText("", 60767),
					TextResources.DecodeText("", 62939),
					TextResources.DecodeText("", 58737),
					TextResources.DecodeText("", 58714),
					TextResources.DecodeText("", 58402),
					TextResources.DecodeText("", 59994),
					TextResources.DecodeText("", 57771),
					TextResources.DecodeText("", 61115)
				};
			}
			if (paletteName == TextResources.DecodeText("", 60342))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61933),
					TextResources.DecodeText("", 58519),
					TextResources.DecodeText("", 60666),
					TextResources.DecodeText("", 61542),
					TextResources.DecodeText("", 57986),
					TextResources.DecodeText("", 58169),
					TextResources.DecodeText("", 59502),
					TextResources.DecodeText("", 60410),
					TextResources.DecodeText("", 63646)
				};
			}
			if (paletteName == TextResources.DecodeText("", 61117))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 63519),
					TextResources.DecodeText("", 60476),
					TextResources.DecodeText("", 57653),
					TextResources.DecodeText("", 57662),
					TextResources.DecodeText("", 59791),
					TextResources.DecodeText("", 57377),
					TextResources.DecodeText("", 63604),
					TextResources.DecodeText("", 59972),
					TextResources.DecodeText("", 63145)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62596))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 58096),
					TextResources.DecodeText("", 61994),
					TextResources.DecodeText("", 63145),
					TextResources.DecodeText("", 59213),
					TextResources.DecodeText("", 58419),
					TextResources.DecodeText("", 58357),
					TextResources.DecodeText("", 59511),
					TextResources.DecodeText("", 59953),
					TextResources.DecodeText("", 60244)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62797))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 63248),
					TextResources.DecodeText("", 57469),
					TextResources.DecodeText("", 58967),
					TextResources.DecodeText("", 58946),
					TextResources.DecodeText("", 57896),
					TextResources.DecodeText("", 58515),
					TextResources.DecodeText("", 60526),
					TextResources.DecodeText("", 58352),
					TextResources.DecodeText("", 60203)
				};
			}
			// The arguments 59362, 61546 and 62296 here also occur in the next branch's list, in
			// the same relative order but at different positions, so the two palettes overlap in
			// three colours.
			if (paletteName == TextResources.DecodeText("", 62132))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 60316),
					TextResources.DecodeText("", 59362),
					TextResources.DecodeText("", 61546),
					TextResources.DecodeText("", 63149),
					TextResources.DecodeText("", 59386),
					TextResources.DecodeText("", 58938),
					TextResources.DecodeText("", 62296),
					TextResources.DecodeText("", 59019),
					TextResources.DecodeText("", 58407)
				};
			}
			if (paletteName == TextResources.DecodeText("", 61430))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61000),
					TextResources.DecodeText("", 60528),
					TextResources.DecodeText("", 59362),
					TextResources.DecodeText("", 61546),
					TextResources.DecodeText("", 62296),
					TextResources.DecodeText("", 60212),
					TextResources.DecodeText("", 59306),
					TextResources.DecodeText("", 57945),
					TextResources.DecodeText("", 60244)
				};
			}
			// This is the last nine-colour palette; every branch below it returns exactly six
			// entries.
			if (paletteName == TextResources.DecodeText("", 58335))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 60107),
					TextResources.DecodeText("", 60872),
					TextResources.DecodeText("", 61489),
					TextResources.DecodeText("", 58049),
					TextResources.DecodeText("", 63508),
					TextResources.DecodeText("", 60758),
					TextResources.DecodeText("", 60428),
					TextResources.DecodeText("", 59229),
					TextResources.DecodeText("", 62064)
				};
			}
			// From here on each list has six entries, so a caller cycling through colours wraps
			// around after six items instead of nine: the seventh item uses the first entry again.
			if (paletteName == TextResources.DecodeText("", 59357))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 62000),
					TextResources.DecodeText("", 58443),
					TextResources.DecodeText("", 63080),
					TextResources.DecodeText("", 63671),
					TextResources.DecodeText("", 57409),
					TextResources.DecodeText("", 61506)
				};
			}
			if (paletteName == TextResources.DecodeText("", 59559))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61967),
					TextResources.DecodeText("", 62349),
					TextResources.DecodeText("", 60193),
					TextResources.DecodeText("", 60677),
					TextResources.DecodeText("", 63624),
					TextResources.DecodeText("", 59106)
				};
			}
			if (paletteName == TextResources.DecodeText("", 59308))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61829),
					TextResources.DecodeText("", 62111),
					TextResources.DecodeText("", 62534),
					TextResources.DecodeText("", 59046),
					TextResources.DecodeText("", 63492),
					TextResources.DecodeText("", 57731)
				};
			}
			if (paletteName == TextResources.DecodeText("", 59769))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61843),
					TextResources.DecodeText("", 59244),
					TextResources.DecodeText("", 58396),
					TextResources.DecodeText("", 57796),
					TextResources.DecodeText("", 61974),
					TextResources.DecodeText("", 58854)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62196))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 57418),
					TextResources.DecodeText("", 62072),
					TextResources.DecodeText("", 57471),
					TextResources.DecodeText("", 62781),
					TextResources.DecodeText("", 61650),
					TextResources.DecodeText("", 62530)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62971))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 59548),
					TextResources.DecodeText("", 57854),
					TextResources.DecodeText("", 59468),
					TextResources.DecodeText("", 62147),
					TextResources.DecodeText("", 59330),
					TextResources.DecodeText("", 59929)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62780))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 62606),
					TextResources.DecodeText("", 63523),
					TextResources.DecodeText("", 61960),
					TextResources.DecodeText("", 59620),
					TextResources.DecodeText("", 62465),
					TextResources.DecodeText("", 57854)
				};
			}
			if (paletteName == TextResources.DecodeText("", 60529))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61386),
					TextResources.DecodeText("", 61778),
					TextResources.DecodeText("", 57565),
					TextResources.DecodeText("", 62932),
					TextResources.DecodeText("", 57637),
					TextResources.DecodeText("", 61160)
				};
			}
			if (paletteName == TextResources.DecodeText("", 57468))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 59512),
					TextResources.DecodeText("", 60805),
					TextResources.DecodeText("", 58023),
					TextResources.DecodeText("", 60300),
					TextResources.DecodeText("", 57400),
					TextResources.DecodeText("", 60118)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62545))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 58291),
					TextResources.DecodeText("", 58201),
					TextResources.DecodeText("", 62953),
					TextResources.DecodeText("", 61834),
					TextResources.DecodeText("", 61191),
					TextResources.DecodeText("", 61991)
				};
			}
			if (paletteName == TextResources.DecodeText("", 57906))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 60216),
					TextResources.DecodeText("", 59123),
					TextResources.DecodeText("", 60406),
					TextResources.DecodeText("", 60881),
					TextResources.DecodeText("", 60588),
					TextResources.DecodeText("", 60300)
				};
			}
			if (paletteName == TextResources.DecodeText("", 63223))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 59270),
					TextResources.DecodeText("", 61832),
					TextResources.DecodeText("", 60977),
					TextResources.DecodeText("", 58269),
					TextResources.DecodeText("", 62847),
					TextResources.DecodeText("", 60707)
				};
			}
			if (paletteName == TextResources.DecodeText("", 61554))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 58321),
					TextResources.DecodeText("", 58396),
					TextResources.DecodeText("", 62977),
					TextResources.DecodeText("", 60500),
					TextResources.DecodeText("", 59990),
					TextResources.DecodeText("", 60961)
				};
			}
			if (paletteName == TextResources.DecodeText("", 60333))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 62505),
					TextResources.DecodeText("", 61363),
					TextResources.DecodeText("", 62632),
					TextResources.DecodeText("", 62440),
					TextResources.DecodeText("", 62174),
					TextResources.DecodeText("", 63386)
				};
			}
			if (paletteName == TextResources.DecodeText("", 61068))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 58677),
					TextResources.DecodeText("", 61960),
					TextResources.DecodeText("", 57797),
					TextResources.DecodeText("", 59362),
					TextResources.DecodeText("", 63266),
					TextResources.DecodeText("", 63529)
				};
			}
			if (paletteName == TextResources.DecodeText("", 62755))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61506),
					TextResources.DecodeText("", 61264),
					TextResources.DecodeText("", 57718),
					TextResources.DecodeText("", 63141),
					TextResources.DecodeText("", 59282),
					TextResources.DecodeText("", 58878)
				};
			}
			if (paletteName == TextResources.DecodeText("", 63579))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 62578),
					TextResources.DecodeText("", 59185),
					TextResources.DecodeText("", 59309),
					TextResources.DecodeText("", 63660),
					TextResources.DecodeText("", 62465),
					TextResources.DecodeText("", 58066)
				};
			}
			if (paletteName == TextResources.DecodeText("", 57796))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 57893),
					TextResources.DecodeText("", 62089),
					TextResources.DecodeText("", 57548),
					TextResources.DecodeText("", 60893),
					TextResources.DecodeText("", 58384),
					TextResources.DecodeText("", 63057)
				};
			}
			if (paletteName == TextResources.DecodeText("", 60822))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 62133),
					TextResources.DecodeText("", 59339),
					TextResources.DecodeText("", 63655),
					TextResources.DecodeText("", 59308),
					TextResources.DecodeText("", 58936),
					TextResources.DecodeText("", 60900)
				};
			}
			if (paletteName == TextResources.DecodeText("", 63213))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 62864),
					TextResources.DecodeText("", 61811),
					TextResources.DecodeText("", 59408),
					TextResources.DecodeText("", 61499),
					TextResources.DecodeText("", 61295),
					TextResources.DecodeText("", 61050)
				};
			}
			if (paletteName == TextResources.DecodeText("", 57718))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61224),
					TextResources.DecodeText("", 60924),
					TextResources.DecodeText("", 57441),
					TextResources.DecodeText("", 62089),
					TextResources.DecodeText("", 63347),
					TextResources.DecodeText("", 63358)
				};
			}
			if (paletteName == TextResources.DecodeText("", 63416))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61065),
					TextResources.DecodeText("", 60794),
					TextResources.DecodeText("", 59950),
					TextResources.DecodeText("", 63293),
					TextResources.DecodeText("", 60480),
					TextResources.DecodeText("", 63656)
				};
			}
			// This is the final named palette; a name that matches none of the branches above
			// falls past it to the empty-list return.
			if (paletteName == TextResources.DecodeText("", 60412))
			{
				return new List<string>()
				{
					TextResources.DecodeText("", 61212),
					TextResources.DecodeText("", 63717),
					TextResources.DecodeText("", 60242),
					TextResources.DecodeText("", 62837),
					TextResources.DecodeText("", 59750),
					TextResources.DecodeText("", 60037)
				};
			}
			// Unknown, misspelled, differently cased or null names all reach this line, and the
			// caller gets an empty, non-null list instead of an exception, so code that indexes
			// into the result has to check the count first.
			return new List<string>();
		}

	}

}
