/*
 * Runs the game's scripted sequence: an intro, one event per ghost, then a closing line and a
 * scene change. Start builds the event list and the five house question actors, and StartEvents
 * begins playback. Each frame, Update reads the dialogue screen's finished and last-text state. It
 * uses that state to advance events, to open the side panel when a ghost event is held at its end,
 * and to dismiss a match result on click. ChooseMatch and ProcessChoice make up the matching step,
 * and ProcessChoice removes the chosen house from m_CurrentHouses, so later questions and choices
 * see fewer houses.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UI = UnityEngine.UI;

public class EventManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; each instance's Awake overwrites it, so it points to the last instance to
    /// wake.
    /// </summary>
    public static EventManager m_Instance = null;

    /// <summary>
    /// Screen whose finished and last-text state Update reads every frame to drive the event
    /// sequence.
    /// </summary>
    public DialogueScreen   m_DialogueScreen;
    /// <summary>
    /// Opened by ChooseMatch with the remaining houses, while m_SidePanel is the one Update opens
    /// when a ghost event waits at its end.
    /// </summary>
    public ChoicePanel      m_ChoicePanel;
    /// <summary>
    /// Shows the ghost and house pairing chosen in ProcessChoice until the next mouse click.
    /// </summary>
    public CharacterPanels  m_CharacterPanel;
    public SidePanel        m_SidePanel;

    /// <summary>
    /// One scripted dialogue in the sequence; Update moves past it once the screen reports
    /// finished, unless m_bPauseAtEnd holds it for a match.
    /// </summary>
    public class DialogueEvent
    {
        public DialogueActor    m_Actor;
        /// <summary>
        /// True for ghost events; Update clears it after the match result is clicked away, which
        /// lets the sequence move on.
        /// </summary>
        public bool             m_bPauseAtEnd;
        /// <summary>
        /// Empty for the intro; copied into m_szCurrentGhost when the event starts, for ChooseMatch
        /// and ProcessChoice.
        /// </summary>
        public string           m_szGhostName = string.Empty;
    }
    private List<DialogueEvent> m_EventList = new List<DialogueEvent>();
    /// <summary>
    /// Stays at -1 until the first PlayNextEvent, and equals the list count once the closing line
    /// has started.
    /// </summary>
    private int m_nCurrentEvent = -1;

    /// <summary>
    /// Question actors for all five houses, looked up by name in AskHouseQuestion; entries are
    /// never removed.
    /// </summary>
    private List<DialogueActor> m_HouseList = new List<DialogueActor>();

    private string              m_szCurrentGhost = string.Empty;
    /// <summary>
    /// Names of houses not yet matched, in their first order; ProcessChoice removes entries, so
    /// positions shift after each match.
    /// </summary>
    private List<string>        m_CurrentHouses = new List<string>();

    /// <summary>
    /// True from ProcessChoice until the next click, while the match result is on screen.
    /// </summary>
    private bool m_bShowingResult = false;
    /// <summary>
    /// Set when PlayNextEvent runs past the last event; Update then waits for the closing line's
    /// last node before loading the next scene.
    /// </summary>
    private bool m_bShowingEnding  = false;
    /// <summary>
    /// Set by ChooseMatch and cleared by ProcessChoice; while set, Update doesn't reopen the side
    /// panel.
    /// </summary>
    private bool m_bShowingChoice = false;
    /// <summary>
    /// Counts toward 1 at twice real time, so the next scene loads about half a second after the
    /// closing line's last node is reached.
    /// </summary>
    private float m_fEndingTimer = 0.0f;

    private Vector2 m_v2LogoStartPos;
    private Vector2 m_v2LogoEndPos;

    //////////////////////////////////////////////////////////////////////////
    void Awake()
    {
        m_Instance = this;
    }

    //////////////////////////////////////////////////////////////////////////
    void Start()
    {
        // Order matters: the intro must be event 0 so the five ghost events follow it in the list.
        SetupIntro();
        SetupHouses();
        SetupGhosts();
    }

    public void StartEvents()
    {
        // Starts the sequence by moving m_nCurrentEvent from -1 to the intro at 0; each further
        // call would step one event forward.
        ScoreManager.SetVisible(true);
        SoundManager.PlayMusic();
        PlayNextEvent();
    }
    //////////////////////////////////////////////////////////////////////////
    void Update()        
    {
        // A click while a match result shows dismisses it and marks the current event done. The
        // block below then sees a finished event that no longer pauses and calls PlayNextEvent in
        // this same frame.
        if( m_bShowingResult && Input.GetMouseButtonDown( 0 ) )
        {
            m_bShowingResult = false;
            m_CharacterPanel.HideMatch();
            m_DialogueScreen.gameObject.SetActive(true);

            // Clearing the pause is what lets the ghost event be left; while it is set, the
            // finished test below can't pass.
            m_EventList[m_nCurrentEvent].m_bPauseAtEnd = false;
            m_DialogueScreen.SetFinished();
        }

        // Once the closing line starts, the index equals the count and this block is skipped.
        // Before StartEvents the index is -1, but both tests below stop at the screen's own check
        // (not finished, no current node) before the list is read.
        if( m_nCurrentEvent < m_EventList.Count )
        {
            // An event ends when the screen reports finished; ghost events that pause are held
            // here until their match result has been clicked away.
            if( m_DialogueScreen.GetIsFinished() && m_EventList[m_nCurrentEvent].m_bPauseAtEnd == false )
            {
                PlayNextEvent();
            }

            else if( m_DialogueScreen.GetIsLastText() && m_EventList[m_nCurrentEvent].m_bPauseAtEnd == true )
            {
                // Reached while a pausing event sits on its last node. If neither the choice panel
                // nor a result is showing, the side panel is asked to list the remaining houses,
                // and this repeats on every frame these conditions hold.
                if( !m_bShowingChoice )
                {
                    if( !m_bShowingResult )
                    {
                        m_SidePanel.ShowChoice(m_CurrentHouses);
                    }
                }
            }
        }

        if( m_bShowingEnding )
        {
            if( m_DialogueScreen.GetIsLastText() )
            {
                // Advances only while the closing line is on its last node. At 60 frames per
                // second each frame adds about 0.033, so the load comes after roughly 30 frames.
                m_fEndingTimer += Time.deltaTime * 2.0f;

                // Hidden on each frame of the wait, before the scene changes.
                ScoreManager.SetVisible(false);

                if( m_fEndingTimer >= 1.0f )
                {
                    m_fEndingTimer = 0.0f;

                    // Chosen by build-settings index, so reordering the build list changes which
                    // scene follows.
                    SceneManager.LoadScene(2);
                }
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    void SetupIntro()
    {
        // The intro is one script of presenter and house lines with no questions; because it
        // doesn't pause at the end, Update moves on as soon as the screen reports it finished.
        DialogueActor characterDialogue = new DialogueActor();
        characterDialogue.AddText(NameManager.m_szPresenter, "Yes it's Perfect gHost and I'm your host... Grave Evans!", null);
        characterDialogue.AddText(NameManager.m_szPresenter, "Welcome to the show, where as you all know, we match the ghost with the home they suit most.", null);
        characterDialogue.AddText(NameManager.m_szPresenter, "Thank you everybody for being here, we start with the segment the homes most fear\nLet's get the show started right and introduce our houses tonight!", null);
        characterDialogue.AddText(NameManager.m_szPresenter, "House Number one, tell us something fun.", null);
        characterDialogue.AddText(NameManager.m_aHouse[0], "Hey there Graves, I’m Mo, a modern home fresh off the construction line.", null);
        characterDialogue.AddText(NameManager.m_szPresenter, "House number two, tell us all about you.", null);
        characterDialogue.AddText(NameManager.m_aHouse[1], "Why must I debase myself with this drivel in order to get myself haunted! I'm an Edwardian manor damn it all, you peasants should be fu... [beeeeeeep]", null);
        characterDialogue.AddText(NameManager.m_szPresenter, "Whoopsie dee, onto House Number Three!", null);
        characterDialogue.AddText(NameManager.m_aHouse[2], "I looked at the man in front of me with a long stair, was he talking to me? Why was he standing on my porch looking at my art deco self? Was he judging me? Jokes on him, I was judging him right back...", null);
        characterDialogue.AddText(NameManager.m_szPresenter, "...right... Let’s meet some more, onto House Number Four.", null);
        characterDialogue.AddText(NameManager.m_aHouse[3], "Hihi, I’m a lovely little gothic house! I know I look a little dark on the outside, but I’m totally kawaii on the inside!", null);
        characterDialogue.AddText(NameManager.m_szPresenter, "Right... House Number Five, now it’s your turn to jive", null);
        characterDialogue.AddText(NameManager.m_aHouse[4], "Sup y’all, ah'm just here because ah’m waiting to set sail. Ya'll got anything to drink here?", null);

        // The text states a cost per question; DisplayCurrentDialogue reports each asked question
        // through ScoreManager.QuestionAsked.
        characterDialogue.AddText(NameManager.m_szPresenter, "Okay player one, now it’s your turn for fun, and there’s no player two, so it’s all up to you.\nAt anytime you can match house to ghost, or ask them a question and learn what they want most.", null );
        characterDialogue.AddText(NameManager.m_szPresenter, "Each question costs 5, that’s something to know, and your points start at 50 then down, down they go.\nYou’ve 5 ghosts to match to 5 houses you see, so ask questions wisely, that’s advice from me.", null );
        characterDialogue.AddText(NameManager.m_szPresenter, "At the end of the game we will tally your score,\nNow let’s play the game, as talking’s a bore", null );

        // Fills the unmatched-house list in NameManager order, so position n starts as house n;
        // ChooseMatch, AskHouseQuestion and ProcessChoice index into it.
        m_CurrentHouses.Add( NameManager.m_aHouse[0] );
        m_CurrentHouses.Add( NameManager.m_aHouse[1] );
        m_CurrentHouses.Add( NameManager.m_aHouse[2] );
        m_CurrentHouses.Add( NameManager.m_aHouse[3] );
        m_CurrentHouses.Add( NameManager.m_aHouse[4] );

        DialogueEvent newEvent = new DialogueEvent();
        newEvent.m_Actor = characterDialogue;
        // With no pause, the intro flows straight into the first ghost event once finished.
        newEvent.m_bPauseAtEnd = false;

        m_EventList.Add( newEvent );
    }

    //////////////////////////////////////////////////////////////////////////
    void SetupHouses()
    {
        // Each house actor has a greeting and a named entry with no text. Then come five shared
        // questions and one answer per question, each answer passed its question node as the last
        // argument and followed by an entry with empty speaker and text.
        DialogueActor newHouse0 = new DialogueActor();
        // This name is what AskHouseQuestion matches against m_CurrentHouses.
        newHouse0.m_szName = NameManager.m_aHouse[0];
        newHouse0.AddText( NameManager.m_aHouse[0], "Hey player, what would you like to know about me?", null );
        // A node with a name but no text sets the portrait and name without adding text or sound,
        // and it doesn't end the script, since only empty name and text does.
        newHouse0.AddText( NameManager.m_aHouse[0], string.Empty, null );
        // Every house is asked the same five questions; AddQuestion returns the node each answer
        // below is tied to.
        DialogueNode q1 = newHouse0.AddQuestion( "What do you think is your best trait?");
        DialogueNode q2 = newHouse0.AddQuestion( "What is your most treasured memory?");
        DialogueNode q3 = newHouse0.AddQuestion( "Would you like to be famous? In what way?");
        DialogueNode q4 = newHouse0.AddQuestion( "When did you last sing to yourself? To someone else?");
        DialogueNode q5 = newHouse0.AddQuestion( "Would you change your current location if you could?");
        newHouse0.AddText( NameManager.m_aHouse[0], "Well, I have a big backyard and plenty of rooms for everyone who wants to join in.", q1 );
        // When reached as a Self node, this empty entry makes DisplayCurrentDialogue hide the
        // screen and portraits.
        newHouse0.AddText( string.Empty, string.Empty, null );
        newHouse0.AddText( NameManager.m_aHouse[0], "Hrmm, to be honest I'm rather new at this house thing, I suppose I'm looking to make some new memories with someone special.", q2 );
        newHouse0.AddText( string.Empty, string.Empty, null );
        newHouse0.AddText( NameManager.m_aHouse[0], "Oh honey no, fame is not something I'm looking for. I'm looking to settle down and spend eternity with someone.", q3 );
        newHouse0.AddText( string.Empty, string.Empty, null );
        newHouse0.AddText( NameManager.m_aHouse[0], "I don't know if I've ever really sung to anyone before. I'm very well made and don't really make any noise, at least on my own.", q4 );
        newHouse0.AddText( string.Empty, string.Empty, null );
        newHouse0.AddText( NameManager.m_aHouse[0], "No no no, why would I move away from my lovely parks and gardens, although between you and me some of the neighbours are a bit much.", q5 );
        newHouse0.AddText( string.Empty, string.Empty, null);
        // Houses are stored rather than queued as events; they are reached only through
        // AskHouseQuestion.
        m_HouseList.Add( newHouse0 );

        // Houses 1 to 4 repeat house 0's layout with their own lines and question variables.
        DialogueActor newHouse1 = new DialogueActor();
        newHouse1.m_szName = NameManager.m_aHouse[1];
        newHouse1.AddText( NameManager.m_aHouse[1], "What is it peasant? I suppose you have questions for me.", null );
        newHouse1.AddText( NameManager.m_aHouse[1], string.Empty, null );
        DialogueNode q1h1 = newHouse1.AddQuestion( "What do you think is your best trait?");
        DialogueNode q2h1 = newHouse1.AddQuestion( "What is your most treasured memory?");
        DialogueNode q3h1 = newHouse1.AddQuestion( "Would you like to be famous? In what way?");
        DialogueNode q4h1 = newHouse1.AddQuestion( "When did you last sing to yourself? To someone else?");
        DialogueNode q5h1 = newHouse1.AddQuestion( "Would you change your current location if you could?");
        newHouse1.AddText( NameManager.m_aHouse[1], "My best trait! What a horribly common question, sniff, well if I must address your query I suppose my vast halls, dripping in history and style.", q1h1 );
        newHouse1.AddText( string.Empty, string.Empty, null );
        newHouse1.AddText( NameManager.m_aHouse[1], "Sigh, where does one even begin? I have held within my hallowed halls families of great importance, I have housed jewels and kings and queens. My treasured memories? Insolent fool I am a treasure!", q2h1 );
        newHouse1.AddText( string.Empty, string.Empty, null );
        newHouse1.AddText( NameManager.m_aHouse[1], "I am famous, you two penny baffoon!\nWhat sort of simpering twit have you got here Grave? I was gracing newspapers long before your parent's parents were conceived. I would storm off right now if I wasn't immobile!", q3h1 );
        newHouse1.AddText( string.Empty, string.Empty, null );
        newHouse1.AddText( NameManager.m_aHouse[1], "Oh! would you like a private performance? I can arrange it if you behave yourself. I have the most glorious voice, after all you don't get to be 200 without learning how to sing like an angel. Creaky doors, random pings, that delightful sound of the floors shifting... Magnificent!", q4h1 );
        newHouse1.AddText( string.Empty, string.Empty, null );
        newHouse1.AddText( NameManager.m_aHouse[1], "I exist in the most exclusive of neighbourhoods, I am nothing but the best! I do not go to 'the people' they come to me, to see my most beautiful of locations, to look upon my grandeur. Grave, penialise this petty fool 10 points for their insolence!", q5h1 );
        newHouse1.AddText( string.Empty, string.Empty, null);
        m_HouseList.Add( newHouse1 );

        DialogueActor newHouse2 = new DialogueActor();
        newHouse2.m_szName = NameManager.m_aHouse[2];
        newHouse2.AddText( NameManager.m_aHouse[2], "I looked at the person across the room, it was clear they had questions for me.", null );
        newHouse2.AddText( NameManager.m_aHouse[2], string.Empty, null );
        DialogueNode q1h2 = newHouse2.AddQuestion( "What do you think is your best trait?");
        DialogueNode q2h2 = newHouse2.AddQuestion( "What is your most treasured memory?");
        DialogueNode q3h2 = newHouse2.AddQuestion( "Would you like to be famous? In what way?");
        DialogueNode q4h2 = newHouse2.AddQuestion( "When did you last sing to yourself? To someone else?");
        DialogueNode q5h2 = newHouse2.AddQuestion( "Would you change your current location if you could?");
        newHouse2.AddText( NameManager.m_aHouse[2], "They wanted to know my best trait, I looked at them through my barred windows, high fences, and reinforced doors and said: I'm friendly.", q1h2 );
        newHouse2.AddText( string.Empty, string.Empty, null );
        newHouse2.AddText( NameManager.m_aHouse[2], "They wanted to know about memories, hah, memories are like a water from the cistern to me, they flush away the crap and are gone... Unimportant. What matters is the now.", q2h2 );
        newHouse2.AddText( string.Empty, string.Empty, null );
        newHouse2.AddText( NameManager.m_aHouse[2], "I knew they were going to be trouble from the moment I saw them. They wanted to know if I was famous, I smiled in a knowing way and replied: Everyone who needs to know who I am knows who I am.", q3h2 );
        newHouse2.AddText( string.Empty, string.Empty, null );
        newHouse2.AddText( NameManager.m_aHouse[2], "I raised an eyebrow at the fool and said: Singing will get you killed in my line of work.", q4h2 );
        newHouse2.AddText( string.Empty, string.Empty, null );
        newHouse2.AddText( NameManager.m_aHouse[2], "He'd tipped his hand. Who did he really work for? Was it the mob? Was it the feds? It didn't matter. It was time to go to ground again... after I'd cleaned up this mess.\nLooked like the game show was about to get a new ghost.", q5h2 );
        newHouse2.AddText( string.Empty, string.Empty, null);
        m_HouseList.Add( newHouse2 );

        DialogueActor newHouse3 = new DialogueActor();
        newHouse3.m_szName = NameManager.m_aHouse[3];
        newHouse3.AddText( NameManager.m_aHouse[3], "Hihi, what do you want to know ;D", null );
        newHouse3.AddText( NameManager.m_aHouse[3], string.Empty, null );
        DialogueNode q1h3 = newHouse3.AddQuestion( "What do you think is your best trait?");
        DialogueNode q2h3 = newHouse3.AddQuestion( "What is your most treasured memory?");
        DialogueNode q3h3 = newHouse3.AddQuestion( "Would you like to be famous? In what way?");
        DialogueNode q4h3 = newHouse3.AddQuestion( "When did you last sing to yourself? To someone else?");
        DialogueNode q5h3 = newHouse3.AddQuestion( "Would you change your current location if you could?");
        newHouse3.AddText( NameManager.m_aHouse[3], "Ohh what a question to ask. Well if I had to list just one it's that I just love everyone! Friends, family, pets, I love them all. And while I might look small I've got room for them all, teehee.", q1h3 );
        newHouse3.AddText( string.Empty, string.Empty, null );
        newHouse3.AddText( NameManager.m_aHouse[3], "Favourite memory? Ohh! There was this one time when all these dogs got hungry and ate their owner, that was so funny, or that time the cat tripped a boy down the stairs, or that time all the birds pecked out all those eyes, teehee.", q2h3 );
        newHouse3.AddText( string.Empty, string.Empty, null );
        newHouse3.AddText( NameManager.m_aHouse[3], "Heehee, yes, yes, I would love to be famous. To have people come and visit me, and comment about my history. Not just look at me in a book. Please come and visit me! I'm lonely with only stray cats here.", q3h3 );
        newHouse3.AddText( string.Empty, string.Empty, null );
        newHouse3.AddText( NameManager.m_aHouse[3], "I can sing right now if you want! I can sing a song about how good it is to have pets run through you, or about how clawed tree branches scratch you in just the right place.", q4h3 );
        newHouse3.AddText( string.Empty, string.Empty, null );
        newHouse3.AddText( NameManager.m_aHouse[3], "Ohh, are you inviting me out, hehe. I'm sorry but I like my parks and gardens just where they are, they are perfect for what I want in life. But hey, you're welcome to join me here, there's always room for one more.", q5h3 );
        newHouse3.AddText( string.Empty, string.Empty, null);
        m_HouseList.Add( newHouse3 );

        DialogueActor newHouse4 = new DialogueActor();
        newHouse4.m_szName = NameManager.m_aHouse[4];
        newHouse4.AddText( NameManager.m_aHouse[4], "Hay y'all, whatcha wanna know?", null );
        newHouse4.AddText( NameManager.m_aHouse[4], string.Empty, null );
        DialogueNode q1h4 = newHouse4.AddQuestion( "What do you think is your best trait?");
        DialogueNode q2h4 = newHouse4.AddQuestion( "What is your most treasured memory?");
        DialogueNode q3h4 = newHouse4.AddQuestion( "Would you like to be famous? In what way?");
        DialogueNode q4h4 = newHouse4.AddQuestion( "When did you last sing to yourself? To someone else?");
        DialogueNode q5h4 = newHouse4.AddQuestion( "Would you change your current location if you could?");
        newHouse4.AddText( NameManager.m_aHouse[4], "Best trait? Huh. Well ah guess it's the river really. Takes you someplace new. New sights, new people, new things... same ol' me though.", q1h4 );
        newHouse4.AddText( string.Empty, string.Empty, null );
        newHouse4.AddText( NameManager.m_aHouse[4], "There's a bunch really. Been travelling a lot fore ah got moored here. Ah stopped in at almost every port up the river, had me new adventures in every one.", q2h4 );
        newHouse4.AddText( string.Empty, string.Empty, null );
        newHouse4.AddText( NameManager.m_aHouse[4], "Famous huh? Naw, that kinda things for city folk. Me ah just want to ride where the river takes me, maybe get me a dog, maybe not. See who wants to go for ride.", q3h4 );
        newHouse4.AddText( string.Empty, string.Empty, null );
        newHouse4.AddText( NameManager.m_aHouse[4], "Ah sing every day. Ah sing the song ah tha water flowing by, ah sing the song ah my boards creaking, and ah sing tha song of different feet on my deck.", q4h4 );
        newHouse4.AddText( string.Empty, string.Empty, null );
        newHouse4.AddText( NameManager.m_aHouse[4], "Would be nice to just go somewhere new, ya know. Ah been moored here a while and ah'd like to see me some new waters.", q5h4 );
        newHouse4.AddText( string.Empty, string.Empty, null);
        m_HouseList.Add( newHouse4 );
    }

    //////////////////////////////////////////////////////////////////////////
    void SetupGhosts()
    {
        // Each ghost event is a presenter intro, the ghost's own lines and a closing empty entry.
        DialogueActor ghost0DialogueActor = new DialogueActor();
        ghost0DialogueActor.AddText( NameManager.m_szPresenter, "Each ghost has been asked the same question, it’s true, and we all want to know\n'What does home mean to you?'", null );
        ghost0DialogueActor.AddText( NameManager.m_szPresenter, "Bring out the first of the matches you’ll make, and good luck player please don’t make a mistake", null );
        ghost0DialogueActor.AddText( NameManager.m_aGhost[0], "What does home mean to me...? It’s the sun coming through the kitchen window... every morning... my husband making lunches...forever.", null );
        ghost0DialogueActor.AddText( NameManager.m_aGhost[0], "...Eternal... Unchanging...", null );
        ghost0DialogueActor.AddText( NameManager.m_aGhost[0], "It’s my neighbor lending me a cup of sugar, the sound of a mulcher as someone falls into it, the porch light turning on at precisely 8 P.M... Always. ", null );
        ghost0DialogueActor.AddText( NameManager.m_aGhost[0], "It’s the dog sneaking onto her favorite chair and a final peek in each bedroom to make sure everyone is mine.", null );
        ghost0DialogueActor.AddText( string.Empty, string.Empty, null );

        DialogueEvent newEvent0 = new DialogueEvent();
        newEvent0.m_Actor = ghost0DialogueActor;
        // Holds the sequence at this event's last line until ProcessChoice and a click clear it in
        // Update.
        newEvent0.m_bPauseAtEnd = true;
        // Stored so ChooseMatch and ProcessChoice know which ghost is being matched.
        newEvent0.m_szGhostName = NameManager.m_aGhost[0];
        m_EventList.Add( newEvent0 );

        // Ghosts 1 to 4 follow ghost 0's pattern with a single presenter line each.
        DialogueActor ghost1DialogueActor = new DialogueActor();
        ghost1DialogueActor.AddText( NameManager.m_szPresenter, "And now for the second match you need to do. Talk, make your choice, and hope you strike true.", null );
        ghost1DialogueActor.AddText( NameManager.m_aGhost[1], "What does home mean to me...? Home is being around people who can drive you absolutely crazy one moment and make you feel like a million dollars as you stab them.", null );
        ghost1DialogueActor.AddText( NameManager.m_aGhost[1], "It’s knowing that no matter how hard times get, someone is there to take the blame for you.", null );
        ghost1DialogueActor.AddText( string.Empty, string.Empty, null );

        DialogueEvent newEvent1 = new DialogueEvent();
        newEvent1.m_Actor = ghost1DialogueActor;
        newEvent1.m_bPauseAtEnd = true;
        newEvent1.m_szGhostName = NameManager.m_aGhost[1];
        m_EventList.Add( newEvent1 );

        DialogueActor ghost2DialogueActor = new DialogueActor();
        ghost2DialogueActor.AddText( NameManager.m_szPresenter, "A third match is next, and you’ve got the idea. So just keep on going, there’s nothing to fear.", null );
        ghost2DialogueActor.AddText( NameManager.m_aGhost[2], "What does home mean to me...? It's the children falling silent, finally. It takes so much work every... day... so much work to make them stop completely.", null );
        ghost2DialogueActor.AddText( NameManager.m_aGhost[2], "It's a warm cat nesseled up on your lap, while all the other cats watch you, waiting for their turn.", null );
        ghost2DialogueActor.AddText( string.Empty, string.Empty, null );

        DialogueEvent newEvent2 = new DialogueEvent();
        newEvent2.m_Actor = ghost2DialogueActor;
        newEvent2.m_bPauseAtEnd = true;
        newEvent2.m_szGhostName = NameManager.m_aGhost[2];
        m_EventList.Add( newEvent2 );

        DialogueActor ghost3DialogueActor = new DialogueActor();
        ghost3DialogueActor.AddText( NameManager.m_szPresenter, "Two houses left for the fourth ghost to take, there’s an even chance you’ll make a mistake ", null );
        ghost3DialogueActor.AddText( NameManager.m_aGhost[3], "What does home mean to me...? It's a safe zone outside the blast radius of my boss and my work, where the fallout of bad drivers is absent.", null );
        ghost3DialogueActor.AddText( NameManager.m_aGhost[3], "Where the radiation cannot get me and the absurdities of the day can be shared ― unchecked, unedited...", null );
        ghost3DialogueActor.AddText( NameManager.m_aGhost[3], "...without the Reds watching you.", null );
        ghost3DialogueActor.AddText( string.Empty, string.Empty, null );

        DialogueEvent newEvent3 = new DialogueEvent();
        newEvent3.m_Actor = ghost3DialogueActor;
        newEvent3.m_bPauseAtEnd = true;
        newEvent3.m_szGhostName = NameManager.m_aGhost[3];
        m_EventList.Add( newEvent3 );

        DialogueActor ghost4DialogueActor = new DialogueActor();
        ghost4DialogueActor.AddText( NameManager.m_szPresenter, "Fifth and final, we’re almost done, just match up who’s left for your choice now is one.", null );
        ghost4DialogueActor.AddText( NameManager.m_aGhost[4], "What the...?! Damn it Graves! What about me?\nHome to me is a study full of my books! My precious books... Also a fully stocked cellar, where my friends and I can meet. ", null );
        ghost4DialogueActor.AddText( NameManager.m_aGhost[4], "My possessions arrayed for my guests to see, everything laid out in its proper order, secure and ready...\nfor the lawsuit I'm bringing your way, you promised me choices!", null );
        ghost4DialogueActor.AddText( string.Empty, string.Empty, null );

        DialogueEvent newEvent4 = new DialogueEvent();
        newEvent4.m_Actor = ghost4DialogueActor;
        newEvent4.m_bPauseAtEnd = true;
        newEvent4.m_szGhostName = NameManager.m_aGhost[4];
        m_EventList.Add( newEvent4 );
    }

    //////////////////////////////////////////////////////////////////////////
    void PlayNextEvent()
    {
        // Incremented first, so the first call moves from -1 to 0.
        m_nCurrentEvent++;

        if( m_nCurrentEvent < m_EventList.Count )
        {
            DialogueActor actor = m_EventList[m_nCurrentEvent].m_Actor;
            // The intro's empty ghost name is copied here too.
            m_szCurrentGhost = m_EventList[m_nCurrentEvent].m_szGhostName;

            // StartDialogue clears the screen's finished flag, so Update waits for this event to
            // finish before advancing again.
            m_DialogueScreen.StartDialogue( actor );
        }
        else
        {
            // Past the last event, a two-entry closing script is shown instead; m_nCurrentEvent
            // stays at the list count, which keeps Update's event block from running again.
            DialogueActor actor = new DialogueActor();
            actor.AddText( NameManager.m_szPresenter, "Well done dear contestant, you’ve matched everyone, let’s tally your score... then laugh, cos you’re done...\nMWA HAHAHAHAHAHAHAHA!", null );
            actor.AddText( string.Empty, string.Empty, null );
            m_DialogueScreen.StartDialogue( actor );

            // Update now waits for this script's last node and then loads the next scene.
            m_bShowingEnding = true;
        }
    }

    /// <summary>
    /// nIndex is a position in m_CurrentHouses, not a house number: after house 0 is matched, index
    /// 0 refers to house 1. The actor is found by name among all five, and a name with no match
    /// does nothing.
    /// </summary>
    public void AskHouseQuestion( int nIndex )
    {
        string szHouseName = m_CurrentHouses[nIndex];

        for(int iHouseIndex = 0; iHouseIndex < m_HouseList.Count; iHouseIndex++)
        {
            if(m_HouseList[iHouseIndex].m_szName == szHouseName)
            {
                // This replaces the ghost's dialogue on the screen; the event index doesn't
                // change, so the ghost event stays current and paused.
                m_DialogueScreen.StartDialogue( m_HouseList[iHouseIndex] );
                return;
            }
        }
    }

    /// <summary>
    /// Shows a one-line prompt naming the current ghost, hides both portraits and opens the choice
    /// panel.
    /// </summary>
    public void ChooseMatch()
    {
        DialogueActor actor = new DialogueActor();
        actor.AddText( NameManager.m_szPresenter, "You've heard from " + m_szCurrentGhost + "'s etherial voice.\nNow player it's time to make your choice!", null );
        m_DialogueScreen.StartDialogue( actor );

        // Placed after StartDialogue, whose display step sets portraits, so this hide comes last.
        m_DialogueScreen.HidePortraits();

        m_ChoicePanel.ShowChoice(m_CurrentHouses);
        // Keeps Update from reopening the side panel until ProcessChoice clears it.
        m_bShowingChoice = true;
    }

    /// <summary>
    /// nIndex is a position in m_CurrentHouses. Example: with five houses, choosing index 2 matches
    /// house 2 and leaves houses 0, 1, 3 and 4, so index 2 then means house 3.
    /// </summary>
    public void ProcessChoice( int nIndex )
    {
        HideDialogue();
        // Read before the removal below, since RemoveAt shifts later entries down.
        m_CharacterPanel.ShowMatch( m_szCurrentGhost, m_CurrentHouses[nIndex] );
        m_bShowingChoice = false;
        // Update now waits for a mouse click, then clears the event's pause and advances.
        m_bShowingResult = true;

        // Remove from list
        m_CurrentHouses.RemoveAt(nIndex);
    }

    public void HideDialogue()
    {
        // Only the GameObject is deactivated; the screen's node and flags stay as they were, and
        // Update reactivates it when the result is dismissed.
        m_DialogueScreen.gameObject.SetActive(false);
    }
}
