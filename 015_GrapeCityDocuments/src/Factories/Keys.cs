namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// The element keys ElementFactory knows. Their text is not in the sources; each key stands
	/// as a stable token, its own name, so that every key is distinct ignoring case.
	/// </summary>
	internal static class Keys
	{
		internal const string a = "a";
		internal const string b = "b";
		internal const string c = "c";
		internal const string d = "d";
		internal const string e = "e";
		internal const string f = "f";
		internal const string g = "g";
		internal const string h = "h";
		internal const string i = "i";
		internal const string j = "j";
		internal const string k = "k";
		internal const string l = "l";
		internal const string m = "m";
		internal const string n = "n";
		internal const string o = "o";
		internal const string p = "p";
		internal const string q = "q";
		internal const string r = "r";
		internal const string s = "s";
		internal const string t = "t";
		internal const string u = "u";
		internal const string v = "v";
		internal const string w = "w";
		internal const string x = "x";
		internal const string y = "y";
		internal const string z = "z";
		internal const string aa = "aa";
		internal const string ab = "ab";
		internal const string ac = "ac";
		internal const string ad = "ad";
		internal const string ae = "ae";
		internal const string af = "af";
		internal const string ag = "ag";
		internal const string ah = "ah";
		internal const string ai = "ai";
		internal const string aj = "aj";
		internal const string ak = "ak";
		internal const string al = "al";
		internal const string am = "am";
		internal const string an = "an";
	}
}
