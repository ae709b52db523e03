/*
 * Plays a fixed conversation once per scene. Start launches a coroutine that waits two seconds,
 * then builds a single Dialog from an ordered array of sentences and hands it to the static
 * DialogControl.sendDialog. Every line of text is written here in code, and the component keeps no
 * state of its own. Because WaitForSeconds runs on scaled time, a paused or slowed Time.timeScale
 * also delays the first line.
 */
using UnityEngine; 
using System.Collections; 

/// <summary>
/// Must sit on an enabled GameObject in the scene, since Unity only calls Start on active, enabled
/// MonoBehaviours.
/// </summary>
public class Control02 : MonoBehaviour { 

	void Start () { 

		// Sincronia de arranque
		StartCoroutine(prepare());

	} 

	void Update() { } 

	/// <summary>
	/// Waiting here, instead of calling startDialog straight from Start, puts a two-second gap
	/// between the scene starting and the first sentence; the coroutine runs a single time and ends
	/// once startDialog returns.
	/// </summary>
	IEnumerator prepare() { 

		yield return new WaitForSeconds(2);

		startDialog ();

	} 

	/// <summary>
	/// Sentences are sent in array order. Entries that pass CHAR.EDEN name that character, while
	/// entries without a CHAR argument give only a mood and the text. A few pass an explicit float
	/// such as 3.0f or 2.0f, and the rest use the constructor that takes none.
	/// </summary>
	void startDialog() { 

		// Each SentenceGeneric holds a float of 2 or 4 and a callback that only calls
		// UTILS.nothing, and these entries split the exchange into groups. Adding, removing or
		// reordering any entry changes the shown sequence directly, and the line breaks inside a
		// sentence come from the embedded \n.
		DialogControl.sendDialog ( new Dialog( new SentenceGeneric[] { 

					new SentenceText(CHAR.EDEN, MOOD.SLEEP, 3.0f, "Ryan?..."), 
					new SentenceText(       MOOD.NEUTRAL, 2.0f, "Eden?"), 
					new SentenceText(CHAR.EDEN, MOOD.SLEEP, 3.0f, "Give it up.\nNothing important."),
			new SentenceGeneric(2.0f, () => UTILS.nothing()),

					new SentenceText(CHAR.EDEN, MOOD.SAD, "Please stay..."),
					new SentenceText(       MOOD.FEAR, "I can't stay!\nI've booked my seat months ago!"),
			new SentenceGeneric(2.0f, () => UTILS.nothing()),


					new SentenceText(       MOOD.NEUTRAL, "What's wrong Eden? Talk to me."),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "It's just that...\nI'm afraid."),
					new SentenceText(       MOOD.NEUTRAL, "Afraid of what?"),
			new SentenceGeneric(4.0f, () => UTILS.nothing()),

					new SentenceText(CHAR.EDEN, MOOD.SAD, "Why don't you take me with you?"),
					new SentenceText(       MOOD.NEUTRAL, "You do know that a round trip to new Gaia\n is way too expensive by now."),
					new SentenceText(       MOOD.NEUTRAL, "And we didn't know each other\n when I made my reservation..."),
			new SentenceGeneric(4.0f, () => UTILS.nothing()),

					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "Will you take me with you\nduring the next conjunction?"),
					new SentenceText(	MOOD.NEUTRAL, "Let's book our seats\nwhen I come back! Agreed?"),
					new SentenceText(CHAR.EDEN, MOOD.SMILE, "I love you Ryan."),
			new SentenceGeneric(4.0f, () => UTILS.nothing()),

					new SentenceText(       MOOD.NEUTRAL, "You told me you never took a transit ship.\nWhy that?"),
					new SentenceText(	MOOD.NEUTRAL, "There are no words to describe new Gaia.\nAll that fresh water..."),
					new SentenceText(	MOOD.SMILE, "All the living species..."),

					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "I know, I know..."),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "I remember when Gobal Control distributed\nsome photos of expedition Alpha."),
					new SentenceText(CHAR.EDEN, MOOD.SMILE, "Rick, you and the others were so impressive!\nAnd most of us were not aware."),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "I was young. You were heroes..."),
					new SentenceText(       MOOD.SMILE, "..."),

					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "Stil...     ..."),
					new SentenceText(       MOOD.NEUTRAL, "Yes?"),

					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "It's been thousands years we live down\nhere on Ares."),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "It's been thousands years all those species\nwere alone up there."),
					new SentenceText(CHAR.EDEN, MOOD.SAD, "I don't know..."),

					new SentenceText(       MOOD.NEUTRAL, "But Eden... It's too late! It happened!"),
					new SentenceText(       MOOD.NEUTRAL, "All the resources! Food at will!"),
					new SentenceText(       MOOD.SMILE, "Food at will Eden!\nAfter years of restriction!"),
					new SentenceText(	MOOD.SMILE, "Our lives have changed! Time will not go back!"),

					new SentenceText(CHAR.EDEN, MOOD.SAD, "It's just that..."),
					new SentenceText(	MOOD.FEAR, "Are you afraid of the trip?"),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "No... No...\nI have a feeling."),
					new SentenceText(       MOOD.NEUTRAL, "What feeling?"),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "It's not clear.\nLike if something huge was happening."),
					new SentenceText(       MOOD.NEUTRAL, "For sure! What is happenng is huge, Eden!"),
					new SentenceText(CHAR.EDEN, MOOD.SAD, "I mean... Something bad."),

			new SentenceGeneric(4.0f, () => UTILS.nothing()),

					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "It was hard, Ryan.\nIt was hard to restrict ourselves so much."),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "Only to survive."),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "Still, we have known eons of joyce and simplicity."),

					new SentenceText(CHAR.EDEN, MOOD.SAD, "... ... \nIt's over Ryan..."),
					new SentenceText(       MOOD.NEUTRAL, "It's hell over Eden! Now we can eat\nwhen we are hungry!"),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "You are right Ryan. You are right."),
					new SentenceText(CHAR.EDEN, MOOD.SMILE, "And you can be sure I'll take that transit\nship with you."),
					new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, "But everything comes with a price, Ryan."),
					new SentenceText(CHAR.EDEN, MOOD.SAD, "And this time the gift was huge..."),
					new SentenceText(       MOOD.SMILE, "You said it Eden! It's a gift!"),
					new SentenceText(CHAR.EDEN, MOOD.SAD, "I hope so Ryan.\nI hope so..."),
					new SentenceText(       MOOD.SMILE, "Everything is gonna be alright."),
					new SentenceText(CHAR.EDEN, MOOD.SMILE, "Thanks, Ryan.")

			}));


	}

} 
