/// <summary>
/// Closed set of mood values, each a single shared instance carrying its lower-case name in Value;
/// the private constructor prevents other instances, so moods compare by reference.
/// </summary>
public sealed class MOOD {
	private MOOD( string value ) { Value = value; }
        public string Value { get; private set; }
	
	public static readonly MOOD NEUTRAL = new MOOD( "neutral" );
	public static readonly MOOD SMILE = new MOOD( "smile" );
	public static readonly MOOD SLEEP = new MOOD( "sleep" );
	public static readonly MOOD FEAR = new MOOD( "fear" );
	public static readonly MOOD DOUBT = new MOOD( "doubt" );
	public static readonly MOOD SLEEPY = new MOOD( "sleepy" );
	public static readonly MOOD SAD = new MOOD( "sad" );
}
