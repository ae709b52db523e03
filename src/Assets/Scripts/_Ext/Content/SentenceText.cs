/// <summary>
/// Holds one line of dialogue: its text, speaker, mood and duration in seconds. Constructors that
/// omit a speaker or mood keep the field initializers, which read DEFAULT_CHAR and DEFAULT_MOOD
/// when each instance is built; those that omit a duration compute it with auto.
/// </summary>
public class SentenceText: SentenceGeneric {
	public static MOOD DEFAULT_MOOD = MOOD.NEUTRAL;
	public static CHAR DEFAULT_CHAR = CHAR.SELF;
	
	public string str;
	public MOOD mood = DEFAULT_MOOD;
	public CHAR who = DEFAULT_CHAR;
	
	public SentenceText( CHAR c, MOOD m, float d, string s ) {
		mood = m;
		duration = d;
		str = s;
		who = c;
	}
	
	public SentenceText( CHAR c, float d, string s ) {
		duration = d;
		str = s;
		who = c;
	}
	
	public SentenceText( CHAR c, MOOD m, string s ) {
		mood = m;
		str = s;
		who = c;
		duration = auto( s );
	}
	
	public SentenceText( MOOD m, float d, string s ) {
		mood = m;
		duration = d;
		str = s;
	}
	
	public SentenceText( MOOD m, string s ) {
		mood = m;
		str = s;
		duration = auto( s );
	}
	
	public SentenceText( float d, string s ) {
		duration = d;
		str = s;
	}
	
	public SentenceText( CHAR c, string s ) {
		str = s;
		who = c;
		duration = auto( s );
	}
	
	public SentenceText( string s ) {
		str = s;
		duration = auto( s );
	}
	
	private static int AUTOLENC = 80;
	private static float AUTOLENP = 0.666F;
	private float _auto( string s ) { return s.Length*AUTOLENC/1000F + AUTOLENP; }
	/// <summary>
	/// Allows 0.25 s per space-separated word plus AUTOLENP, so "see you soon" gives 3*250/1000 +
	/// 0.666 = 1.416 s.
	/// </summary>
	private float auto( string s ) { return s.Split( ' ' ).Length*250/1000F + AUTOLENP; }
}
