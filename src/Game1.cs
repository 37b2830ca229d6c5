#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace WindowsGame1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Second content manager over the game's services, separate from the base Content
        /// property. Its root directory is not set here, so every load through it spells the full
        /// path starting with Content. It is static and handed by ref to the player, menu,
        /// select-screen and platform loaders, and it is the manager UnloadContent empties; only
        /// the font goes through base Content.
        /// </summary>
        public static ContentManager content;

        /// <summary>
        /// Handle from BeginShowStorageDeviceSelector; the title screen polls its IsCompleted every
        /// frame and hands it to EndShowStorageDeviceSelector once the selector has closed.
        /// </summary>
        IAsyncResult result;
        /// <summary>
        /// Handle from BeginShowKeyboardInput for the high-score name prompt; completion is handled
        /// in the OnShowKeyboardInputSubmit callback, not by polling this field.
        /// </summary>
        IAsyncResult result2;

        /// <summary>
        /// Default gravity that LoadBackground writes back before each stage, because the stars
        /// stage lowers GRAVITY to 0.8 and the lower value would otherwise carry into the next
        /// match.
        /// </summary>
        public const float NORMAL_GRAVITY = 1.9f;
        private const int blue = 0;
        public static float GRAVITY = NORMAL_GRAVITY;
        /// <summary>
        /// Ground friction: LoadBackground resets it to 2.0 for every stage and the ice stage drops
        /// it to 0.02.
        /// </summary>
        public static float FRICTION = 2.0f;
        /// <summary>
        /// Set by the character thread only after all eleven animation sets are in charData. The
        /// Started state ignores Start and A until it is true, and the Loading state spins until it
        /// is true before any player loads textures.
        /// </summary>
        public static bool charactersLoaded = false;
        /// <summary>
        /// Set as the very last step of LoadResources; Booting waits for it, so no state touches a
        /// cue, sound bank, backdrop or button texture before the resource thread has created them.
        /// </summary>
        public static bool resourcesLoaded = false;
        /// <summary>
        /// Set when a pad other than slot 0 presses first on the idle screens and is swapped into
        /// slot 0; cleared when the start menu is backed out of.
        /// </summary>
        public static bool firstSelected = false;
        /// <summary>
        /// sModeUnlocked is earned by finishing the whole roster in TeamVS at difficulty 7 or 8 and
        /// adds a Super Mode row to the options screen; superModeON is that row's on/off value.
        /// Both are copied into and out of the progress record.
        /// </summary>
        public static bool sModeUnlocked = false;
        public static bool superModeON = false;

        /// <summary>
        /// Earned by finishing the roster at difficulty 5 or more; adds an ArtWork row to the
        /// options screen that opens the collage viewer. Saved with the progress record.
        /// </summary>
        public static bool ArtworkUnlocked = false;
        /// <summary>
        /// Becomes true when the progress record shows roster slots 0 through 9 cleared;
        /// LoadSelectScreens_Beginning checks it, and slot 10 is not part of the test.
        /// </summary>
        public static bool BossUnlocked = false;

        /// <summary>
        /// Array-per-field layout of the score table; the save and load methods work with the list
        /// of SaveGameData2 rows instead.
        /// </summary>
        [System.Serializable]
        public struct SaveGameData
        {
            public string[] PlayerNames;
            public string[] PlayerCharacterUsed;
            public int[] PlayerScores;
        }
        /// <summary>
        /// One row of the score table. A List of these is what highscores.sav holds, written with
        /// XmlSerializer, so these public fields are the stored format and renaming one changes the
        /// XML element names an existing file carries.
        /// </summary>
        [System.Serializable]
        public struct SaveGameData2
        {
            public string PlayerNames;
            public string PlayerCharacterUsed;
            public int PlayerScores;
        }
        /// <summary>
        /// Progress record kept in gamesave.sav. cleared has eleven slots indexed by the characters
        /// enum value of the fighter that finished the arcade; the remaining fields mirror the
        /// static options and unlock flags and are copied one way on load and the other way on
        /// save.
        /// </summary>
        [System.Serializable]
        public struct BeatGameList
        {
            public bool[] cleared;
            public int difficulty;
            public int easyMode;
            public int versusTime;
            public bool artUnlocked;
            public bool superMode;
            public bool sModeON;
        }

        /// <summary>
        /// Wrapper around one animation array; the loader stores bare arrays in charData.
        /// </summary>
        public struct texturePool
        {
            public AnimatedTexture[] animations;
        }
        /// <summary>
        /// Instance of the array layout; the table actually shown and saved is gameDatum.
        /// </summary>
        public static SaveGameData gameData = new SaveGameData();
        /// <summary>
        /// Score table, kept sorted from highest to lowest by every method that fills it. The
        /// top-scores screen draws every row, the Bios state reads row 0 for its picture, and
        /// SaveHighScore compares against the last row, so the list must hold rows before any of
        /// those run; Booting fills it with placeholders for that reason.
        /// </summary>
        public static List<SaveGameData2> gameDatum = new List<SaveGameData2>();
        /// <summary>
        /// Once true, Start on the title screen goes straight to the start menu with no sign-in or
        /// device step. It becomes true when a device is picked, when the selector returns none, or
        /// when the player chooses to continue without saving.
        /// </summary>
        public static bool STORAGE_SELECTED = false;
        public static BeatGameList gameBeatList = new BeatGameList();
        /// <summary>
        /// Holds 0 or 1. At 1, the Loading state gives every fighter a 1000 ms input timer instead
        /// of 200 ms, and the pause move list keeps only the text after the last comma of each
        /// line.
        /// </summary>
        public static int EASY_MODE = 0;
        /// <summary>
        /// Difficulty 1..8, clamped by the options screen and saved in the progress record; values
        /// above 4 and above 6 gate the artwork and super mode unlocks at the end of an arcade run.
        /// </summary>
        public static int GameDifficulty = 6;
        /// <summary>
        /// Found true during PlayGame, it starts the one-second super freeze: stimer restarts, the
        /// player flagged supered becomes playerSUPER_Index, the camera zooms onto that player, and
        /// the flag is cleared so the freeze starts once per trigger.
        /// </summary>
        public static bool SuperON = false;

        /// <summary>
        /// True from the moment the storage selector is opened until its result is read, so
        /// BeginShowStorageDeviceSelector is called only once while the dialog is pending; the two
        /// save helpers also clear it after writing.
        /// </summary>
        bool GameSaveRequested = false;
        /// <summary>
        /// Hand-off flag read on the next frame. On the title screen it means a signed-in gamer may
        /// now pick a storage device; in Continue and Credits it means the name step is over and
        /// the score table can be written.
        /// </summary>
        bool GameSaveReady = false;

        //Textures Animations (shared resources
        public static List<AnimatedTexture[]> charData = new List<AnimatedTexture[]>();


        //These are the actions the player when they are selecting characters
        public static List<Texture2D> char_actions = new List<Texture2D>();

        /// <summary>
        /// gamerTAG is taken from the signed-in gamer during sign-in. highScoreName is the default
        /// text of the name prompt, then the cleaned entry, and is reset to gamerTAG whenever the
        /// game returns to the title.
        /// </summary>
        public string gamerTAG = "DORROLIX";
        public string highScoreName = "DORROLIX";
        /// <summary>
        /// Purchase flow: opening the Marketplace sets marketPlaceDone to false; once the Guide
        /// closes, GameOffer sets trial and returns to the title, and the QuitToMain draw case
        /// shows a thank-you panel only when trial is set and the title is no longer running as a
        /// trial.
        /// </summary>
        bool trial = false;
        bool marketPlaceDone = true;
        bool HowToPlay = false;
        /// <summary>
        /// showController and ShowMoves switch the pause screen to the controller picture or the
        /// move list; while either is true the pause cursor does not move and A plays no selection
        /// sound, and B closes them.
        /// </summary>
        bool ShowMoves = false;

        /// <summary>
        /// Slot in gamers whose Start press paused the match. The pause menu reads A, B and
        /// directions from that slot only, and the practice A.I. and back-to-selection items refuse
        /// to act unless it is 0.
        /// </summary>
        int StartPressedPlayerNum = 0;
        /// <summary>
        /// Idle timeout: while timeOn is true, Update adds each frame's elapsed milliseconds to
        /// timeoutCount and latches timeOut once the count passes TimeOutLimit. States consume
        /// timeOut, then either reset the count with a new limit or only raise the limit and keep
        /// counting.
        /// </summary>
        double TimeOutLimit = 15000;
        double timeoutCount = 0;

        bool timeOut = false;
        /// <summary>
        /// Turned off when a player reaches the start menu so menus never time out; while off,
        /// Update zeroes timeoutCount every frame, so turning it back on always starts from 0.
        /// </summary>
        bool timeOn = false;

        /// <summary>
        /// Sign-in flow: signIN starts it, wait allows the sign-in Guide to be shown once before
        /// the next check, and askStorage shows the warning that progress will not be saved when no
        /// gamer signs in on the menu pad.
        /// </summary>
        public bool wait = false;
        public bool askStorage = false;
        public bool signIN = false;
        /// <summary>
        /// Set when Quit is chosen on a trial title, so backing out of the purchase offer exits the
        /// game instead of returning to the title.
        /// </summary>
        public bool exitTrial = false;

        //main path for all sound files
        public string sound_path = "Content\\sounds\\";
        /// <summary>
        /// Root folder for stage art; LoadBackground appends the stage name twice, as folder and as
        /// file name.
        /// </summary>
        public string background_path = "Content\\backgrounds\\";

        /// <summary>
        /// True while the Yes/No confirmation replaces the pause menu. The cursor range shrinks to
        /// 0..1, Yes quits to the title, and No or B rebuilds the pause menu.
        /// </summary>
        public bool AskAgain = false;

        //multi-threading and viewing progress
        public float dataPercent = 0;

        /// <summary>
        /// Set when a match is paused and cleared by the next PlayGame update; Draw puts the pause
        /// panel over the still-drawn match only while it is true.
        /// </summary>
        public bool paused = false;
        public bool showController = false;

        /** Screen speed at which bg scrolls forward */
        public float gamespeed = 0.02f;

        /** Current string to display */
        public String endingText = "";

        /** Positioning in y-axis for the static text  */
        public float creditPos = 0.0f;

        /** position when requested bios for single player to see */
        public int bios_Pos = 0;

        /// <summary>
        /// menuPosition is the selected row of the options screen. startMenuPosition is reused: the
        /// highlighted item in the start, pause and continue menus, the BGM track 1..11 on the
        /// options screen, and an odd/even page toggle in the artwork viewer.
        /// </summary>
        public int menuPosition = 0;
        public int startMenuPosition = 0;

        public bool creditsEnded = false;

        //playable gamers
        player player1 = new player(PlayerIndex.One);
        /// <summary>
        /// The four players live for the whole run. Initialize puts them into gamers in pad order,
        /// and the PlayGame collision pass uses these fields directly, so gamers[i] and these
        /// fields are the same objects.
        /// </summary>
        player player2 = new player(PlayerIndex.Two);
        player player3 = new player(PlayerIndex.Three);
        player player4 = new player(PlayerIndex.Four);

        /// <summary>
        /// Player slots 0..3. Slot 0 is the menu player and its PlayerIndex can be swapped with
        /// another slot's, so the pad that pressed first on the idle screens drives the menus.
        /// </summary>
        public static player[] gamers = new player[4];

        /// <summary>
        /// Options rows, one listMenu each, in the order difficulty, versus timer, easy moves, BGM
        /// test, then Super Mode and ArtWork when unlocked. The start, pause and continue menus are
        /// only read as myStartMenu[0], so callers empty the list with DeleteMenu before building a
        /// new one.
        /// </summary>
        public List<listMenu> myOptionsMenu = new List<listMenu>();
        public List<listMenu> myStartMenu = new List<listMenu>();

        /// <summary>
        /// gamedisplay loads and draws the match bars; s_screen runs character selection and is
        /// handed the game type, state, stage index and player count by ref so it can change them.
        /// </summary>
        public playerinfo gamedisplay = new playerinfo();
        public selectscreen s_screen = new selectscreen();
        /// <summary>
        /// 200 ms repeat guard for menus: a direction is applied only when the timer is done, and
        /// applying one restarts it, so holding a direction moves the cursor about five times per
        /// second.
        /// </summary>
        public gtimer t1 = new gtimer(200);
        
        /*Audio Stuff*/
        Cue logoCue = null;
        /// <summary>
        /// startscreenCue is title and menu music, gmusic is stage, victory, credits and BGM-test
        /// music, and emusic is intro, story and ending music. Cues come from the music bank and
        /// are replaced with a new cue, not replayed, when restarted.
        /// </summary>
        Cue startscreenCue = null;
        Cue gmusic = null;
        Cue emusic = null;
        private sounds game_sounds = new sounds();

        /// <summary>
        /// Character-select music; Prelude, Ending, Loading and QuitToMain also stop or restart it.
        /// </summary>
        public static Cue smusic = null;
        #region World Viewing
        //Gameplay renders
        public static CustomGraphicsDeviceManager graphics;

        /// <summary>
        /// Set from the preferred back buffer in LoadContent, 1280 by 720, and used for full-screen
        /// title, foreground and background rectangles.
        /// </summary>
        public int screenwidth;
        public int screenheight;

        /// <summary>
        /// playCamera follows the fighters: it is built over the viewport, the whole world
        /// rectangle and the screen size, updated with gamers every match frame and told to look at
        /// the winner or the super player.
        /// </summary>
        public int ScrollHeight, ScrollWidth;
        public static Camera playCamera;
        public Camera displayCamera;

        /// <summary>
        /// Title-safe rectangle, 85 percent of the viewport and centered. At 1280x720 it is X 96, Y
        /// 54, 1088 wide and 612 tall, and most text, menu positions and screen layouts are
        /// measured from it.
        /// </summary>
        public Rectangle view;
        public Viewport gameCam;
        /// <summary>
        /// World size used for the stage quad, fighter bounds and platforms; LoadContent leaves it
        /// at 3840x2160 from biggestWidth and biggestHeight.
        /// </summary>
        public Rectangle totalview;
        /// <summary>
        /// Full-screen viewport saved in LoadContent; the pause overlay sets the device back to it
        /// before drawing.
        /// </summary>
        public Viewport normalCam;
        public Rectangle gameCamera;
        public static Viewport mainViewport;

        /// <summary>
        /// Shared by every textured quad: an identity world, a view from z = 10 looking at the
        /// origin, and a perspective projection. The Started update slides viewMatrix along z, and
        /// leaving Started and entering QuitToMain restore it.
        /// </summary>
        public static Matrix projectionMatrix, worldMatrix, viewMatrix;

        /// <summary>
        /// One quad and two basic effects serve all quad drawing; DrawTexture resizes the quad and
        /// swaps the effect texture on every call.
        /// </summary>
        public static Quad quad;
        public static BasicEffect quadEffect, sFX;
        public static VertexDeclaration quadVertexDec1;

        //draw action textures
        Texture2D[] background = new Texture2D[10];
        #endregion

        #region VirtualCamera
        /**
         * Use this variable to run camera viewpoints
         * and set the size of your rendertarget at the 
         * same time. This sets the size of your front buffer.
         */
        public static RenderTarget2D Virtual_Text = null;
        #endregion
        #region PlayingMusic

        /// <summary>
        /// Volume, pitch and pan handed to the winner's win sound when a match is decided: 0.3
        /// volume, no pitch shift, centered.
        /// </summary>
        public static float soundFXVolume = 0.30f;
        public static float soundFXPitch = 0.0f;
        public static float soundFXPan = 0.0f;

        /** 
         * AudioEngine and SoundBank for Music and 
         * Wavebank for all Sounds to be played
         */
        AudioEngine m_AudioEngine;
        /// <summary>
        /// Music engine and banks from the bgm1 folder. Every music GetCue and the two-argument
        /// PlaySound and PlayMusic use m_SoundBank; Quit disposes all three.
        /// </summary>
        WaveBank m_WaveBank;
        SoundBank m_SoundBank;

        /// <summary>
        /// Sound-effect engine and banks, kept apart from the music engine and static; menu, ready,
        /// fight and winner sounds pass SBank to the three-argument PlaySound.
        /// </summary>
        public static AudioEngine AEngine = null;
        public static WaveBank WBank = null;
        public static SoundBank SBank = null;

        public static Cue comboHit;

        public static Cue ready;
        public Cue fight;
        public static Cue menu_Selection;
        public static Cue selected;
        public static Cue exitMenu;

        public static Cue hitChar;
        public static Cue slashCue;
        public static Cue airSoundCue;
        public static Cue superCue;

        /// <summary>
        /// SoundEffect assets loaded in LoadResources through content, as opposed to the cue-based
        /// sounds above.
        /// </summary>
        public static SoundEffect rushFX;
        public static SoundEffect comboHitFX;
        public static SoundEffect hitCharSFX;
        public static SoundEffect slashSFX;
        public static SoundEffect blockSoundFX;
        public static SoundEffect bubblesSoundFX;
        public static SoundEffectInstance myLevelSoundFX, myBlockingSoundFX;

        #endregion

        /** Xbound limit to render */
        public static float xbound = 1280f;

        /** Ybound limit to render */
        public static float ybound = 720f;

        /** Left Most Edge */
        public static float left_xbound = 0f;

        /** Top Most Edge */
        public static float top_ybound = -1500f;

        /** 
         * Set the floor limit the size of your floor.
         * Make it add 25% to both the top and bottom of your viewport.
         * Works great always at 1280 as that is where any number
         * divided by 3 is a round number.
         */
        public static float level_floor = 1430;
        /// <summary>
        /// Largest world extent, 3840 by 2160; biggestPlayerDist is 90 percent of the width, 3456.
        /// </summary>
        public static float biggestWidth = 3840;
        public static float biggestPlayerDist = biggestWidth * 0.9f;
        public static float biggestHeight = 2160;
        /// <summary>
        /// Near-plane distance of projectionMatrix. CreatePerspective takes the view width and
        /// height at the near plane, so at distance 1 the visible area is 1280 by 720 units and it
        /// widens in proportion to distance.
        /// </summary>
        public static int closest_zoom = 1;

       
        /** Size of Font that player sees */
        public static float gameFontSize = 0.0f;

        #region FontsLoaded
        /** Font for everything */
        public static SpriteFont gamefont;
        #endregion FontsLoaded

        #region Currents
        /// <summary>
        /// Speed value that LoadBackground resets for every stage and raises to 11.66667 on the
        /// water stage.
        /// </summary>
        public static float current_Object_speed = 1.6667f;

        /** current background to play */
        public static int current_bg = 0;
        /// <summary>
        /// Roster length, matching the eleven names CreateArcadeRoster adds; bios_Pos wraps modulo
        /// this value.
        /// </summary>
        public static int CURRENT_ROSTER_TOT = 11;

        /** name of the current background */
        public static string bg_name;

        /** current game type */
        public static GameType Gtype = GameType.None;

        /** Current state to be in - Great for animation and logic */
        public static GameState Gstate = GameState.None;

        /** This is to currently make Platforms */
        public static int platformNumber = 0;
        /// <summary>
        /// Platform layout inputs chosen per stage by LoadBackground and cast to int when passed to
        /// CreatePlatforms.
        /// </summary>
        public static float platformSeed = 541.0f, platformOffset = 0.0f;
        /// <summary>
        /// Versus match length in seconds, 60..240 in steps of 60; PreGame multiplies it by 1000
        /// for the match timer.
        /// </summary>
        public static int userMatchTime = 60;

        /** int of the character select boxes */
        public static int[] player_selections = new int[4];

        /** Single Player Mode vs being Both for Practice Mode */
        public static bool practice_AI_ON = true;
        /// <summary>
        /// single_player_Defeated is true when an AI won the last match or no run is under way;
        /// Victory then offers Continue instead of the next stage, and the select screen draws its
        /// background. single_player_Name chooses the story and ending files and is set back to
        /// nobody on a loss.
        /// </summary>
        public static bool single_player_Defeated = true;
        public static bool single_player_GameOver = false;
        public static string single_player_Name = "nobody";
        public static Color single_player_Color = Color.White;

        /** List of All players currently loaded */
        public static List<player> myPlayers = new List<player>();

        /** List of all players to be AI */
        public static List<player> Bots = new List<player>();

        /** List of the human players */
        public static List<player> Humans = new List<player>();

        /** List of Roster at single player mode */
        public static List<String> arcade_Roster = new List<String>();

        /** Current position on the arcade roster */
        public static int roster_Position = 0;

        /** Current number of players play game */
        public static int num_playing = 0;
        #endregion Currents

        /// <summary>
        /// Delay between deciding a winner and entering Victory, 3000 ms, during which the match
        /// keeps drawing.
        /// </summary>
        public gtimer victoryTimer = new gtimer(3000);
        /// <summary>
        /// One timer with several jobs, each set and started by the state that uses it: the 3000 ms
        /// READY countdown, the match clock (120000 ms, or the versus setting), and the 10000 ms
        /// continue countdown.
        /// </summary>
        public static gtimer matchTimer = new gtimer(30000000);

        public Microsoft.Xna.Framework.GamerServices.SignedInGamer signedInPlayer;
        /// <summary>
        /// Device from the storage selector; the save helpers write only when it is non-null and
        /// connected.
        /// </summary>
        private Microsoft.Xna.Framework.Storage.StorageDevice device;
        public GamePadState PrevGamePadState;
        public control pstate;
        /// <summary>
        /// GameTime of the current Update, kept statically.
        /// </summary>
        public static GameTime gt;

        private Texture2D bgImage;
        private Texture2D foreground, titleimage;
        /// <summary>
        /// Gradient panel drawn, tinted, behind overlays, offers and DrawButton prompts that ask
        /// for a background.
        /// </summary>
        public static Texture2D backdrop;

        #region TextureTextures
        Texture2D logoimage, pausedimage, selectscreenimage;
        Texture2D gameinfo;

        /// <summary>
        /// Controller icons and the scroll arrow used by DrawButton prompts, loaded in
        /// LoadSelectScreens_Beginning.
        /// </summary>
        public static Texture2D hitFXTexture;
        public static Texture2D A_Button, B_Button, X_Button, Scrolling;

        /// <summary>
        /// General picture slot: each state loads what it shows into ending, such as bios art,
        /// story art, the options background, the controller diagram or the purchase art.
        /// </summary>
        public Texture2D ending; 
        #endregion Texture Textures
        #region Threads
        /// <summary>
        /// Loader threads, kept so Quit can Join them before exiting.
        /// </summary>
        public static Thread resourceThread = null;
        public static Thread characterThread = null;
        #endregion Threads
        /// <summary>
        /// Four sprite batches on one device: TitleBatch for menus, screens and overlays,
        /// PlaygroundBatch for the match world, ForegroundBatch for the bars and READY text.
        /// </summary>
        SpriteBatch TitleBatch, ForegroundBatch, PlaygroundBatch, BackgroundBatch;

        /** If the game won starts the winner animation and priming timers */
        public static bool match_victory = false;
        /// <summary>
        /// Slot index of the match winner, stored as a PlayerIndex and cast back to int to index
        /// gamers.
        /// </summary>
        public PlayerIndex winner;
        /// <summary>
        /// Stage platforms: bounds and layout set in Loading, collision and update each match
        /// frame, destroyed when leaving a match or quitting.
        /// </summary>
        public static platforms levelPlatforms = new platforms();
        /*
         * So for time related stuff just use gtimer objects stating what number 
         * you want it to countdown to - 3000 - remember this is milliseconds
         * Then you have to access the object functions of updating and check your if statements here
         * to make your timer.
         */
        public static gtimer stimer = new gtimer(1000);
        /// <summary>
        /// stimer above is the one-second super freeze; while it runs, fighter collision and
        /// per-player updates are skipped and Draw shows the red flash. playerSUPER_Index is the
        /// slot whose portrait, tint and facing the flash uses.
        /// </summary>
        public static int playerSUPER_Index = 0;

        /// <summary>
        /// Slot whose pad drives the menus, read as gamers[veryFirst] throughout Update; set to 0
        /// when a pad is swapped into slot 0.
        /// </summary>
        public int veryFirst = 0;
        public Texture2D[] d_elements;

        public menu m1;
        public menu pause_menu;

        /// <summary>
        /// Chooses the 1280x720 display mode: for each supported mode of that size it copies
        /// format, width and height into the presentation parameters, asks for full screen, turns
        /// off vertical sync and turns on multisampling, then applies; when several formats match,
        /// the last one applied remains.
        /// </summary>
        private void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            foreach (DisplayMode mode in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
            {
                if (mode.Width == 1280 && mode.Height == 720)
                {
                    //mode found set and apply
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferFormat = mode.Format;
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferHeight = mode.Height;
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferWidth = mode.Width;
                    e.GraphicsDeviceInformation.PresentationParameters.IsFullScreen = true;
                    graphics.SynchronizeWithVerticalRetrace = false;
                    graphics.PreferMultiSampling = true;
                    graphics.ApplyChanges();
                }
            }
        }

        /// <summary>
        /// Creates the static device manager and the second content manager. GamerServicesComponent
        /// is added because the Guide, SignedInGamer and storage calls in Update need it, and trial
        /// simulation is turned off so Guide.IsTrialMode reports the real license state.
        /// </summary>
        public Game1()
        {
            graphics = new CustomGraphicsDeviceManager(this);
            content = new ContentManager(this.Services);
            Content.RootDirectory = "Content";
            this.Components.Add(new GamerServicesComponent(this));
            Guide.SimulateTrialMode = false;
        }


        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Loaded here on the main thread, through base Content, so the Booting and loading
            // screens that are drawn while the resource thread runs already have a font.
            gamefont = Content.Load<SpriteFont>("Linds");

            // Disclaimer text read now; Booting draws it after its first five seconds.
            endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\disclaimer.txt");
            // Eleven cleared flags, one per roster character; loading a progress file replaces
            // this array with the stored one.
            gameBeatList.cleared = new bool[11];
            // Starts the idle counter; Booting needs the initial 15000 ms limit to pass as well as
            // resourcesLoaded.
            timeOn = true;
            // Fills the slots in pad order, so slot i starts with PlayerIndex i before any swap.
            gamers[0] = player1;
            gamers[1] = player2;
            gamers[2] = player3;
            gamers[3] = player4;

            // Booting is the first state; base.Initialize also calls LoadContent, which starts the
            // resource thread.
            Gstate = GameState.Booting;
            
            base.Initialize();
        }

        /// <summary>
        /// Roster order used by the Bios idle screen to pick a picture and bios text; names are
        /// asset folder names, so the hyphenated one keeps its hyphen.
        /// </summary>
        protected void CreateArcadeRoster()
        {
            //Setup Stage loading sequence for random
            arcade_Roster.Add("bigguy");
            arcade_Roster.Add("stickgirl");
            arcade_Roster.Add("bilto");
            arcade_Roster.Add("lily");
            arcade_Roster.Add("guard");
            arcade_Roster.Add("stickman");
            arcade_Roster.Add("queeve");
            arcade_Roster.Add("ant");
            arcade_Roster.Add("fosforo");
            arcade_Roster.Add("j-maik-bot");
            arcade_Roster.Add("yaatom");
        }

        /// <summary>
        /// Runs on characterThread. For each of the eleven roster indexes it uses the characters
        /// enum name as the folder, loads eighteen animation sheets, stores them in a 20-slot array
        /// indexed by the action enum and appends it, so charData[i] belongs to the character whose
        /// enum value is i.
        /// </summary>
        protected void LoadAllCharacters()
        {
            try
            {
                // The bound 10 covers enum values 0..10; it goes together with the 11.0f percent
                // step below, the eleven cleared flags and the portrait loop in LoadResources.
                for (int idx = 0; idx <= 10; idx++)
                {
                    // Per-character scale changes the final integer argument of several loads: it
                    // divides the run, punch, strong punch, kick and strong kick values and
                    // multiplies the block value. Index 6 at 1.2 gives run (int)(25 / 1.2) = 20,
                    // kick (int)(35 / 1.2) = 29 and block 12; index 0 at 0.8 gives run 31 and
                    // block 8.
                    float scale = 1.0f;
                    switch (idx)
                    {
                        case 5:
                            break;
                        case 0:
                            scale = 0.8f;
                            break;
                        case 7:
                            scale = 1.1f;
                            break;
                        case 4:
                            break;
                        case 3:
                            scale = 0.85f;
                            break;
                        case 9:
                            scale = 0.9f;
                            break;
                        case 1:
                            scale = 1.0f;
                            break;
                        case 8:
                            scale = 1.0f;
                            break;
                        case 2:
                            scale = 0.83f;
                            break;
                        case 6:
                            scale = 1.2f;
                            break;
                        case 10:
                            scale = 1.1f;
                            break;
                    }
                    AnimatedTexture run = new AnimatedTexture();
                    AnimatedTexture jump = new AnimatedTexture();
                    AnimatedTexture still = new AnimatedTexture();
                    AnimatedTexture punch = new AnimatedTexture();
                    AnimatedTexture spunch = new AnimatedTexture();
                    AnimatedTexture kick = new AnimatedTexture();
                    AnimatedTexture skick = new AnimatedTexture();
                    AnimatedTexture block = new AnimatedTexture();
                    AnimatedTexture death = new AnimatedTexture();
                    AnimatedTexture hurt = new AnimatedTexture();
                    AnimatedTexture stilljumpB = new AnimatedTexture();
                    AnimatedTexture fallB = new AnimatedTexture();
                    AnimatedTexture airBlockB = new AnimatedTexture();
                    AnimatedTexture special1 = new AnimatedTexture();
                    AnimatedTexture special2 = new AnimatedTexture();
                    AnimatedTexture combo = new AnimatedTexture();
                    AnimatedTexture combo2 = new AnimatedTexture();
                    AnimatedTexture victory = new AnimatedTexture();
                    // The enum name doubles as the asset folder; the one enum name whose folder
                    // carries a hyphen is mapped back to it.
                    string folder = ((characters)idx).ToString();
                    if (folder == "jmaikbot")
                        folder = "j-maik-bot";
                    run.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\run", 16, 4, 4, TextureType.Continuous, Color.White, (int)(25.0f / scale));
                    jump.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\jump", 17, 4, 4, TextureType.Continuous, Color.White, 30);
                    still.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\still", 16, 4, 4, TextureType.Continuous, Color.White, 30);
                    punch.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\punch", 6, 3, 3, TextureType.Once, Color.White, new Vector2(3, 3), (int)(25.0f / scale));
                    spunch.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\spunch", 17, 4, 4, TextureType.Once, Color.White, new Vector2(14, 15), (int)(25.0f / scale));
                    kick.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\kick", 6, 3, 3, TextureType.Once, Color.White, new Vector2(3, 3), (int)(35.0f / scale));
                    skick.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\skick", 17, 4, 4, TextureType.Once, Color.White, new Vector2(13, 15), (int)(30.0f / scale));
                    block.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\block", 5, 3, 3, TextureType.Hold, Color.White, (int)(10.0f * scale));
                    death.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\death", 17, 4, 4, TextureType.Hold, Color.White, 50);
                    hurt.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\hurt", 5, 3, 3, TextureType.Once, Color.White, 40);
                    stilljumpB.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\stilljump", 7, 3, 3, TextureType.Hold, Color.White, 30);
                    fallB.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\falling", 6, 3, 3, TextureType.Continuous, Color.White, 30);
                    airBlockB.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\airblock", 4, 3, 3, TextureType.Hold, Color.White);
                    special1.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\special1", 16, 4, 4, TextureType.OnceHold, Color.White, 30);
                    special2.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\special2", 16, 4, 4, TextureType.OnceHold, Color.White, new Vector2(2, 11), 30);
                    // Both combo slots load the same combo sheet and differ only in the final
                    // argument, 500 against 700; the second goes into the action.sblock slot.
                    combo.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\combo", 4, 3, 1, TextureType.Combo, Color.White, new Vector2(0, 2), 500);
                    combo2.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\combo", 4, 3, 1, TextureType.Combo, Color.White, new Vector2(0, 2), 700);
                    victory.Load(graphics.GraphicsDevice, ref content, "Content\\characters\\" + folder + "\\textures\\win", 37, 6, 6, TextureType.Hold, Color.White, 50);

                    // Twenty slots with eighteen filled; any action value without a load here
                    // stays null in every character's array.
                    AnimatedTexture[] animation = new AnimatedTexture[20];
                    animation[(int)action.run] = run;
                    animation[(int)action.jump] = jump;
                    animation[(int)action.stand] = still;
                    animation[(int)action.punch] = punch;
                    animation[(int)action.spunch] = spunch;
                    animation[(int)action.kick] = kick;
                    animation[(int)action.skick] = skick;
                    animation[(int)action.block] = block;
                    animation[(int)action.hurt] = hurt;
                    animation[(int)action.death] = death;
                    animation[(int)action.stillj] = stilljumpB;
                    animation[(int)action.fall] = fallB;
                    animation[(int)action.airb] = airBlockB;
                    animation[(int)action.sp1] = special1;
                    animation[(int)action.sp2] = special2;
                    animation[(int)action.combo] = combo;
                    animation[(int)action.sblock] = combo2;
                    animation[(int)action.win] = victory;
                    // charData is a plain List appended from this worker thread; the Loading state
                    // waits on charactersLoaded before fighters load their textures.
                    charData.Add(animation);

                    // Adds 80/11, about 7.27 points, per character, so the loading text reads 80.0
                    // after the eleventh.
                    dataPercent += ((1.0f / (11.0f)) * 80.0f);
                }
                // Set only after the whole loop, so an exception on any character leaves it false
                // and the exception is raised on this worker thread.
                charactersLoaded = true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Shrinks the viewport to the given fraction and centers it. For 0.85 on 1280x720: border
        /// (1 - 0.85) / 2 = 0.075, X 96, Y 54, width 1088, height 612.
        /// </summary>
        protected Rectangle GetTitleSafeArea(float percent)
        {
            Rectangle retval = new Rectangle(
                                graphics.GraphicsDevice.Viewport.X ,
                                graphics.GraphicsDevice.Viewport.Y ,
                                graphics.GraphicsDevice.Viewport.Width ,
                                graphics.GraphicsDevice.Viewport.Height );
            // (If you really want to know the formula: Left or Top = (1 - percent) / 2)
            float border = (1 - percent) / 2;
            // X and Y come from the width and height alone, not added to the viewport's own X and
            // Y, so the result assumes the viewport starts at 0,0.
            retval.X = (int)(border * retval.Width);
            retval.Y = (int)(border * retval.Height);
            retval.Width = (int)(percent * retval.Width);
            retval.Height = (int)(percent * retval.Height);
            return retval;
        }

        /// <summary>
        /// Requests a 24-bit depth buffer when the device is created.
        /// </summary>
        private void PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            e.GraphicsDeviceInformation.PresentationParameters.DepthStencilFormat = DepthFormat.Depth24;
        }

        /// <summary>
        /// LoadGraphicsContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            {
                // Fixes the back buffer at 1280x720 before any size-derived value below is
                // computed.
                graphics.PreferredBackBufferWidth = 1280;
                graphics.PreferredBackBufferHeight = 720;
                graphics.ApplyChanges();
                //set up how the game runs
                screenwidth = graphics.PreferredBackBufferWidth;
                screenheight = graphics.PreferredBackBufferHeight;
                // Variable time step: Update runs once per frame with the real elapsed time, which
                // the timers, the idle counter and the credit scroll all consume.
                this.IsFixedTimeStep = false;
               
                TitleBatch = new SpriteBatch(graphics.GraphicsDevice);
                ForegroundBatch = new SpriteBatch(graphics.GraphicsDevice);
                PlaygroundBatch = new SpriteBatch(graphics.GraphicsDevice);
                BackgroundBatch = new SpriteBatch(graphics.GraphicsDevice);
                // Text scale relative to an 800-pixel-wide layout: 1280 / 800 = 1.6.
                gameFontSize = graphics.PreferredBackBufferWidth / 800.0f;
                view = GetTitleSafeArea(0.85f);
                // Floor at twice the safe area's bottom edge: (54 + 612) * 2 = 1332.
                level_floor = view.Bottom * 2;
                // The SetTotalArea result is replaced two lines down by the fixed 3840x2160 world.
                totalview = SetTotalArea(view);
                gameCamera = view;
                totalview = new Rectangle(0, 0, (int)biggestWidth, (int)biggestHeight);
                normalCam = graphics.GraphicsDevice.Viewport;
                // All quad drawing uses these three matrices; DrawTexture builds its own world
                // translation per call and copies the current viewMatrix in each time.
                worldMatrix = Matrix.Identity;

                // Create a viewMatrix - same as the camera.
                // The viewMatrix is always positioned at 0,0,z and facing Vector3.Zero (0,0,0).
                viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, 10), Vector3.Zero, Vector3.Up);

                // Shows Everything in perspective.
                projectionMatrix = Matrix.CreatePerspective(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight,
                                 closest_zoom, 2000);

                // The match camera gets the viewport, the whole world rectangle and the screen
                // size.
                playCamera = new Camera(graphics.GraphicsDevice.Viewport, totalview, new Rectangle(0, 0, screenwidth, screenheight));


                // Both threads are created here but only the resource thread starts now; Booting
                // starts characterThread after resourcesLoaded is set, so the two loaders do not
                // run together.
                resourceThread = new Thread(LoadResources);
                characterThread = new Thread(LoadAllCharacters);
                resourceThread.Start();
                
            }


        }
        /// <summary>
        /// Loads images for the very beginning of the game
        /// </summary>
        private void LoadResources()
        {
            try
            {
                // Music engine and banks from the bgm1 folder; the cues fetched next are the logo,
                // title, select and intro tracks.
                m_AudioEngine = new AudioEngine(sound_path + "bgm\\bgm1\\bgm.xgs");
                m_WaveBank = new WaveBank(m_AudioEngine, sound_path + "bgm\\bgm1\\Wave Bank.xwb");
                m_SoundBank = new SoundBank(m_AudioEngine, sound_path + "bgm\\bgm1\\Sound Bank.xsb");

                logoCue = m_SoundBank.GetCue("logo");
                startscreenCue = m_SoundBank.GetCue("startscreen");
                smusic = m_SoundBank.GetCue("selmusic");
                emusic = m_SoundBank.GetCue("load");
                // Separate sound-effect engine and banks; the cues fetched here are later replaced
                // by fresh ones through the three-argument PlaySound.
                AEngine = new AudioEngine("Content\\sounds\\fx\\sfx.xgs");
                WBank = new WaveBank(AEngine, "Content\\sounds\\fx\\Wave Bank.xwb");
                SBank = new SoundBank(AEngine, "Content\\sounds\\fx\\Sound Bank.xsb");

                ready = SBank.GetCue("ready");
                menu_Selection = SBank.GetCue("menu");
                selected = SBank.GetCue("selected");
                exitMenu = SBank.GetCue("exit");
                airSoundCue = SBank.GetCue("rush");
                superCue = SBank.GetCue("super");

                // Loaded through content with full paths, since that manager has no root
                // directory.
                blockSoundFX = content.Load<SoundEffect>("Content\\sounds\\fx\\blocksound");
                bubblesSoundFX = content.Load<SoundEffect>("Content\\sounds\\fx\\bubbles");
                slashSFX = content.Load<SoundEffect>("Content\\sounds\\fx\\slash");
                hitCharSFX = content.Load<SoundEffect>("Content\\sounds\\fx\\hit");
                comboHitFX = content.Load<SoundEffect>("Content\\sounds\\fx\\comboHit");

                // Select boxes start at identity, box i for player i; QuitToMain restores the same
                // mapping.
                for (int i = 0; i < player_selections.Length; i++)
                    player_selections[i] = i;
                

                CreateArcadeRoster();

                // LoadTitle loads the title art and then the select-screen assets, backdrop and
                // controller icons.
                LoadTitle();
                // pausedimage takes the versus graphic that the Loading screen draws between
                // fighters.
                pausedimage = content.Load<Texture2D>("Content\\graphics\\vs");
             
                GameSaveRequested = false;
                // Portraits loaded in enum order, so char_actions[i] matches charData[i]; Draw
                // finds a fighter's portrait by parsing its character name back into the enum.
                for (int i = 0; i <= 10; i++)
                {
                    string folder = ((characters)i).ToString();
                    if (folder == "jmaikbot")
                        folder = "j-maik-bot";
                    Texture2D t = content.Load<Texture2D>("Content\\graphics\\action\\" + folder); ;
                    char_actions.Add(t);
                }
                // Unit quad at the origin facing +Z, toward the camera at z = 10; DrawTexture
                // resizes it for every image.
                quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1f, 1f);
                quadEffect = new BasicEffect(graphics.GraphicsDevice);
                sFX = new BasicEffect(graphics.GraphicsDevice);

                // Textured, untinted drawing with the shared matrices, non-premultiplied alpha
                // blending on the device and full opacity.
                quadEffect.VertexColorEnabled = false;
                quadEffect.World = worldMatrix;
                quadEffect.View = viewMatrix;
                quadEffect.Projection = projectionMatrix;
                quadEffect.TextureEnabled = true;
                graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
                quadEffect.Alpha = 1f;


                // sFX is set up the same way as quadEffect, with hitFXTexture as its texture.
                sFX.VertexColorEnabled = false;
                sFX.World = worldMatrix;
                sFX.View = viewMatrix;
                sFX.Projection = projectionMatrix;
                sFX.TextureEnabled = true;
                sFX.Texture = hitFXTexture;
                sFX.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
                sFX.Alpha = 1f;


                // Vertex layout matching the quad's VertexPositionNormalTexture vertices.
                quadVertexDec1 = VertexPositionNormalTexture.VertexDeclaration;

                // Last step, so Booting continues only once every field above has been assigned.
                resourcesLoaded = true;
               
            }
            catch (Exception e)
            {
                throw e;
            }

            
        }
        /// <summary>
        /// UnloadGraphicsContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            {
                // Releases everything loaded through the static content manager; the font loaded
                // through base Content is not part of it.
                content.Unload();
            }
        }
        /// <summary>
        /// Restarts a music-bank cue by name: a playing cue is stopped at once, the caller's
        /// variable is replaced with a fresh cue from m_SoundBank, and the new cue plays. The
        /// incoming cue must not be null, because IsPlaying is read first.
        /// </summary>
        public void PlaySound(ref Cue cue, string sound)
        {
            if (cue.IsPlaying)
                cue.Stop(AudioStopOptions.Immediate);
            cue = m_SoundBank.GetCue(sound);
            cue.Play();

        }
        /// <summary>
        /// Same as above against the given bank, used with the effects bank; for example PreGame
        /// passes ready with the name fight, so ready ends up holding the fight cue.
        /// </summary>
        public void PlaySound(ref Cue cue, string sound, ref SoundBank sbank)
        {
            if (cue.IsPlaying)
                cue.Stop(AudioStopOptions.Immediate);
            cue = sbank.GetCue(sound);
            cue.Play();

        }
        /// <summary>
        /// Called every frame while a state wants music. A stopped or finished cue is replaced and
        /// started, so a track begins again after it ends; a paused cue is resumed, which is how
        /// stage music continues after the pause menu. A cue that is playing and not paused is left
        /// alone.
        /// </summary>
        public void PlayMusic(ref Cue cue, string sound)
        {
            //If the Cue isnt playing create a new cue and play it
            //This is mainly used for stages
            if (!cue.IsPlaying)
            {
                cue = m_SoundBank.GetCue(sound);
                cue.Play();
            }
            //Else we are playing the cue, so since it is paused, we need to play it
            else if (cue.IsPaused)
                cue.Resume();

        }

        /// <summary>
        /// Stops a playing or paused cue at once; only the cue is used, and it must not be null.
        /// </summary>
        public void StopMusic(ref Cue cue, string sound)
        {
            if (cue.IsPlaying || cue.IsPaused)
                cue.Stop(AudioStopOptions.Immediate);

        }

        /// <summary>
        /// Returns the slot of the active player with the highest health. Ties go to the later slot
        /// because of &gt;=, and when no active player has health of 0 or more it returns 0.
        /// Example: active healths 40, 70, 70 in slots 0..2 return 2.
        /// </summary>
        public int PickWinner(ref player[] p)
        {
            int max = 0, max_idx = 0;
            for (int i = 0; i < p.Length; i++)
            {


                //Player is still playing
                if (p[i].active)
                {
                    //Check if he won
                    if (p[i].health >= max)
                    {
                        max = p[i].health;
                        max_idx = i;
                    }


                }
            }
            return max_idx;
        }
        /// <summary>
        /// Moves the view from player1's direction flags and the right stick: each call multiplies
        /// viewMatrix by a translation of 1.5 units on x or y and 0.01 on z.
        /// </summary>
        public void ManualCameraMove()
        {
            if (player1.controller_state[(int)control.up])
                viewMatrix *= Matrix.CreateTranslation(0, 1.5f, 0);
            else if (player1.controller_state[(int)control.down])
                viewMatrix *= Matrix.CreateTranslation(0, -1.5f, 0);
            if (player1.controller_state[(int)control.left])
                viewMatrix *= Matrix.CreateTranslation(-1.5f, 0, 0);
            else if (player1.controller_state[(int)control.right])
                viewMatrix *= Matrix.CreateTranslation(1.5f, 0, 0);
            if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y > 0)
                viewMatrix *= Matrix.CreateTranslation(0, 0, 0.01f);
            else if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y < 0)
                viewMatrix *= Matrix.CreateTranslation(0, 0, -0.01f);

        }

        /// <summary>
        /// Reads a text file into one string, each line followed by a newline, and echoes every
        /// line to the console. Backslashes become the platform separator first. A missing file
        /// returns the literal FAILED TO READ FILE instead of throwing; an empty file returns an
        /// empty string.
        /// </summary>
        private static string DoOpenFile(string fileN)
        {
            fileN = fileN.Replace('\\', Path.DirectorySeparatorChar);
            string t = "";
            try
            {

                if (!File.Exists(fileN))
                {
                    Console.WriteLine("{0} does not exist.", fileN);
                    t = "FAILED TO READ FILE";
                    return t;
                }

                using (StreamReader objReader = File.OpenText(fileN))
                {
                    string sLine;
                    while ((sLine = objReader.ReadLine()) != null)
                    {
                        Console.WriteLine(sLine);
                        t += sLine + '\n';
                    }
                    Console.WriteLine("The end of the stream has been reached.");
                    objReader.Close();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return t;
        }

        /// <STATE LOGIC>
        /// This logic is same as Opening a File
        /// Allows us to read the file in
        /// </summary>        
        /// <May Return Null>
        /// </May Return Null>
        private static FileStream OpenTitleFile(string filename, FileMode mode, FileAccess access)
        {
            // Opens a file relative to the title's install folder with the given mode and access;
            // File.Open throws when the file cannot be opened that way.
            string path = Path.Combine(StorageContainer.TitleLocation, filename);
            return File.Open(path, mode, access);
        }

        #region Menu Making - List Variable with helper DeleteMenu to wipe out old data
        /// <summary>
        /// Clears each listMenu in the list, then the list, and puts both cursors back at 0;
        /// callers build a new menu afterward because the menu code reads myStartMenu[0].
        /// </summary>
        public void DeleteMenu(ref List<listMenu> menuItemList)
        {
            foreach (listMenu ml in menuItemList)
            {
                //Clear the items in each list
                //The List of List will later be deleted
                ml.Clear();
            }

            //Delete the List of menu data
            menuItemList.Clear();

            //resets
            menuPosition = 0;
            startMenuPosition = 0;
        }

        /// <summary>
        /// Builds the six-item practice pause menu as one listMenu appended to myStartMenu. Items
        /// stack from view.Height / 2 + 90 (0.125 of 720), one scaled line spacing apart, with the
        /// left edge at half the screen width minus two scaled line spacings; item 3 shows the A.I.
        /// state and is relabelled in place when toggled.
        /// </summary>
        public void CreatePracticePauseMenu()
        {
            /* To Achieve an average size for bounding box we need to get 
                * gameFontSize at 14.0f //(graphics.PreferredBackBufferWidth / (120.0f + (graphics.PreferredBackBufferWidth / 1280.0f)));            
                * and 40 spaces in a row. So
                *  LineSpacing of the font = 18 using a Ratio and Formula like this it will work.
                */
            int lnspc = (int)(gameFontSize * gamefont.LineSpacing);
            // With the line spacing of 18 given above and scale 1.6, lnspc is (int)28.8 = 28, so
            // item 5 sits 140 pixels below item 0, and the left edge is 640 - 57.6.
            listMenu ml = new listMenu();
            for (int i = 0; i < 6; i++)
            {
                string t;
                switch (i)
                {
                    case 0:
                        t = "Continue";
                        break;
                    case 1:
                        t = "Move List";
                        break;
                    case 2:
                        t = "Controller";
                        break;
                    case 3:
                        if (practice_AI_ON)
                            t = "A.I.: ON";
                        else
                            t = "A.I.: OFF";
                        break;
                    case 4:
                        t = "Selection";
                        break;
                    case 5:
                        t = "Quit";
                        break;
                    default:
                        t = "Error";
                        break;
                }
                float factor = 2.0f;
                menu_element me = new menu_element(i, (int)(graphics.PreferredBackBufferWidth / 2 - factor * gamefont.LineSpacing * gameFontSize),
                    view.Height / 2 + (int)(graphics.PreferredBackBufferHeight * 0.125) + i * lnspc, false, Color.White, Color.Gold, ref content, graphics.GraphicsDevice, true);

                me.SetText(t);
                ml.Add(me);
            }
            myStartMenu.Add(ml);
        }

        /// <summary>
        /// Four-item match pause menu; the PauseMenu handler caps the cursor at 3 to match.
        /// </summary>
        public void CreatePauseMenu()
        {
            startMenuPosition = 0;
            /* To Achieve an average size for bounding box we need to get 
                * gameFontSize at 14.0f //(graphics.PreferredBackBufferWidth / (120.0f + (graphics.PreferredBackBufferWidth / 1280.0f)));            
                * and 40 spaces in a row. So
                *  LineSpacing of the font = 18 using a Ratio and Formula like this it will work.
                */
            int lnspc = (int)(gameFontSize * gamefont.LineSpacing);
            listMenu ml = new listMenu();
            for (int i = 0; i < 4; i++)
            {
                string t;
                switch (i)
                {
                    case 0:
                        t = "Continue";
                        break;
                    case 1:
                        t = "Move List";
                        break;
                    case 2:
                        t = "Controller";
                        break;
                    case 3:
                        t = "Quit";
                        break;
                    default:
                        t = "Error";
                        break;
                }
                float factor = 2.0f;
                menu_element me = new menu_element(i, (int)(graphics.PreferredBackBufferWidth / 2 - factor * gamefont.LineSpacing * gameFontSize),
                    view.Height / 2 + (int)(graphics.PreferredBackBufferHeight * 0.125) + i * lnspc, false, Color.White, Color.Gold, ref content, graphics.GraphicsDevice, true);

                me.SetText(t);
                ml.Add(me);
            }
            myStartMenu.Add(ml);
        }

        /// <summary>
        /// Yes/No menu for the quit confirmation and the continue screen; spacing is 1.5 lines, and
        /// both handlers clamp the cursor to 0..1, with Yes at 0.
        /// </summary>
        public void CreateContinueMenu()
        {
            startMenuPosition = 0;
            /* To Achieve an average size for bounding box we need to get 
                * gameFontSize at 14.0f //(graphics.PreferredBackBufferWidth / (120.0f + (graphics.PreferredBackBufferWidth / 1280.0f)));            
                * and 40 spaces in a row. So
                *  LineSpacing of the font = 18 using a Ratio and Formula like this it will work.
                */
            int lnspc = (int)(gameFontSize * 1.5f * gamefont.LineSpacing);
            listMenu ml = new listMenu();
            for (int i = 0; i < 2; i++)
            {
                string t;
                switch (i)
                {
                    case 0:
                        t = "Yes";
                        break;
                    case 1:
                        t = "No";
                        break;

                    default:
                        t = "Error";
                        break;
                }
                float factor = 2.0f;
                menu_element me = new menu_element(i, (int)(graphics.PreferredBackBufferWidth / 2 - factor * gamefont.LineSpacing * gameFontSize),
                    view.Height / 2 + (int)(graphics.PreferredBackBufferHeight * 0.125) + i * lnspc, false, Color.White, Color.Gold, ref content, graphics.GraphicsDevice, true);

                me.SetText(t);
                ml.Add(me);
            }
            myStartMenu.Add(ml);
        }

        /// <summary>
        /// Seven-item start menu; StartMenu wraps the cursor between 0 and 6, and its switch maps
        /// the positions to Arcade, Versus, Assault, Practice, HowToPlay, Options and Quit.
        /// </summary>
        public void CreateMainMenu()
        {

            startMenuPosition = 0;
            /* To Achieve an average size for bounding box we need to get 
                * gameFontSize at 14.0f //(graphics.PreferredBackBufferWidth / (120.0f + (graphics.PreferredBackBufferWidth / 1280.0f)));            
                * and 40 spaces in a row. So
                *  LineSpacing of the font = 18 using a Ratio and Formula like this it will work.
                */
            int lnspc = (int)(gameFontSize * 1.2f * gamefont.LineSpacing);
            listMenu ml = new listMenu();
            for (int i = 0; i < 7; i++)
            {
                // ct goes into each element's constructor as the last argument; it is false for
                // Assault, Practice and Options while the title runs as a trial.
                bool ct = true;
                string t;
                switch (i)
                {
                    case 0:
                        t = "Arcade";
                        break;
                    case 1:
                        t = "Versus";
                        break;
                    case 2:
                         t = "Assault";
                         if (Guide.IsTrialMode)
                            ct = false;  
                        break;
                    case 3:
                        t = "Practice";
                        if (Guide.IsTrialMode)
                            ct = false;
                        break;
                    case 4:
                        t = "HowToPlay";
                        break;
                    case 5:
                        t = "Options";
                        if (Guide.IsTrialMode)
                            ct = false;
                        break;
                    case 6:
                        t = "Quit";
                        break;
                    default:
                        t = "Error";
                        break;
                }

                float factor = 2.0f;

                // No 90-pixel offset here, so the main menu starts at the vertical middle of the
                // safe area.
                menu_element me = new menu_element(i, (int)(graphics.PreferredBackBufferWidth / 2 - factor * gamefont.LineSpacing * gameFontSize),
                    view.Height / 2 + i * lnspc, false, Color.White, Color.Gold, ref content, graphics.GraphicsDevice, ct);
                me.SetText(t);
                ml.Add(me);
            }
            myStartMenu.Add(ml);
        }
        #endregion


        /** Used when  a player rushes in and pauses the game */
        protected void QuietAllProjectiles()
        {
            // Passes false to every player's PauseSounds, where pausing passes true; called when
            // Continue is chosen from the practice pause menu.
            foreach (player p in gamers)
            {
                p.PauseSounds(false);

            }
        }

        /// <summary>
        /// Predicate for Humans.Exists: a human counts until KO.
        /// </summary>
        public bool IsHumanAlive(player p)
        {
            return !p.KO;
        }

       
        #region SavingLoadingData
        /// <summary>
        /// Placeholder data for play without a save device: ten rows scoring 0, 100, ..., 900,
        /// sorted so row 0 scores 900, and a fresh progress record built from the current option
        /// and unlock values.
        /// </summary>
        private static void GenerateData()
        {
            List<SaveGameData2> t = new List<SaveGameData2>();
            for (int i = 0; i < 10; i++)
            {
                SaveGameData2 b = new SaveGameData2();
                b.PlayerNames = "DORROLIX_" + i.ToString();
                b.PlayerCharacterUsed = ((characters)i).ToString();
                b.PlayerScores = (i) * 100;
                t.Add(b);
            }
            gameDatum = t;
            // An ascending sort followed by Reverse gives best-first order; every method that
            // fills gameDatum repeats this pair so index 0 is the top score and the last index the
            // lowest.
            gameDatum.Sort(delegate(SaveGameData2 s1, SaveGameData2 s2) { return s1.PlayerScores.CompareTo(s2.PlayerScores); });
            gameDatum.Reverse();
            BeatGameList b1 = new BeatGameList();
            b1.cleared = new bool[11];
            // Only slots 0..9 are written, and a new bool array already holds false in all eleven.
            for (int i = 0; i < 10; i++)
                b1.cleared[i] = false;
            b1.difficulty = GameDifficulty;
            b1.easyMode = EASY_MODE;
            b1.versusTime = userMatchTime;
            b1.artUnlocked = ArtworkUnlocked;
            b1.superMode = sModeUnlocked;
            b1.sModeON = superModeON;
            gameBeatList = b1;
        }

        /// <summary>
        /// Writes a default ten-row score file when the container has none. Rows are written in
        /// ascending score order and DoLoadGame sorts them on read. Disposing the container at the
        /// end commits the change.
        /// </summary>
        private static void DoCreate(StorageDevice device)
        {
            StorageContainer container = device.OpenContainer("Battle-X");

            // Get the path of the save game
            string filename = Path.Combine(container.Path, "highscores.sav");

            // Create the data to save
            if (!File.Exists(filename))
            {



                List<SaveGameData2> t = new List<SaveGameData2>();

                for (int i = 0; i < 10; i++)
                {
                    SaveGameData2 b = new SaveGameData2();

                    b.PlayerNames = "Bob_" + i.ToString();
                    b.PlayerCharacterUsed = ((characters)i).ToString();
                    b.PlayerScores = i * 100;
                    t.Add(b);
                }

                // Open the file, creating it if necessary
                FileStream stream = File.Open(filename, FileMode.OpenOrCreate);
                XmlSerializer serializer = new XmlSerializer(typeof(List<SaveGameData2>));
                serializer.Serialize(stream, t);

                // Close the file
                stream.Close();
            }
            // Dispose the container, to commit changes
            container.Dispose();
        }
        /// <summary>
        /// Writes a default progress file when missing, with no slot cleared and the current option
        /// and unlock values.
        /// </summary>
        private static void DoCreate(StorageDevice device, String FileName)
        {
            StorageContainer container = device.OpenContainer("Battle-X");

            // Get the path of the save game
            string filename = Path.Combine(container.Path, FileName);

            // Create the data to save
            if (!File.Exists(filename))
            {
                BeatGameList b = new BeatGameList();

                b.cleared = new bool[11];

                for (int i = 0; i < 10; i++)
                    b.cleared[i] = false;

                b.difficulty = GameDifficulty;
                b.easyMode = EASY_MODE;
                b.versusTime = userMatchTime;
                b.artUnlocked = ArtworkUnlocked;
                b.superMode = sModeUnlocked;
                b.sModeON = superModeON;
                
                // Open the file, creating it if necessary
                FileStream stream = File.Open(filename, FileMode.OpenOrCreate);
                XmlSerializer serializer = new XmlSerializer(typeof(BeatGameList));
                serializer.Serialize(stream, b);

                // Close the file
                stream.Close();
            }
            // Dispose the container, to commit changes
            container.Dispose();
        }
        /// <summary>
        /// Loads highscores.sav into gameDatum and sorts it best first. A missing file returns with
        /// gameDatum unchanged; any exception replaces it with the same ten placeholder rows
        /// GenerateData makes.
        /// </summary>
        private static void DoLoadGame(StorageDevice device)
        {
            // Open a storage container.             
            try{
            StorageContainer container = device.OpenContainer("Battle-X");
            // Get the path of the save game.
            string filename = Path.Combine(container.Path, "highscores.sav");

            // Does the file exist?
            if (!File.Exists(filename))
                return;

          


            // Open the file.
            FileStream stream = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read);
            XmlSerializer serializer = new XmlSerializer(typeof(List<SaveGameData2>));
            gameDatum = (List<SaveGameData2>)serializer.Deserialize(stream);
            // Read the data from the file.
            gameDatum.Sort(delegate(SaveGameData2 s1, SaveGameData2 s2) { return s1.PlayerScores.CompareTo(s2.PlayerScores); });
            gameDatum.Reverse(); 

            // Close the file.
            stream.Close();

            // Dispose the container.
            container.Dispose();
            }
            catch(Exception e)
            {
                List<SaveGameData2> t = new List<SaveGameData2>();

                for (int i = 0; i < 10; i++)
                {
                    SaveGameData2 b = new SaveGameData2();

                    b.PlayerNames = "DORROLIX_" + i.ToString();
                    b.PlayerCharacterUsed = ((characters)i).ToString();
                    b.PlayerScores = (i) * 100;
                    t.Add(b);
                }
                gameDatum = t;
                gameDatum.Sort(delegate(SaveGameData2 s1, SaveGameData2 s2) { return s1.PlayerScores.CompareTo(s2.PlayerScores); });
                gameDatum.Reverse(); 
            }
        }
        /// <summary>
        /// Loads the progress file into gameBeatList and copies difficulty, match time, easy mode
        /// and the unlocks into the statics. A missing file changes nothing; on any exception a
        /// fresh record is built from the current statics with no slot cleared.
        /// </summary>
        private static void DoLoadGame(StorageDevice device, string FileName)
        {
            // Open a storage container.             
            try
            {
                StorageContainer container = device.OpenContainer("Battle-X");
                // Get the path of the save game.
                string filename = Path.Combine(container.Path, FileName);

                // Does the file exist?
                if (!File.Exists(filename))
                    return;




                // Open the file.
                FileStream stream = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read);
                XmlSerializer serializer = new XmlSerializer(typeof(BeatGameList));
                gameBeatList = (BeatGameList)serializer.Deserialize(stream);

                // Close the file.
                stream.Close();

                // Dispose the container.
                container.Dispose();
                GameDifficulty = gameBeatList.difficulty;
                userMatchTime = gameBeatList.versusTime;
                EASY_MODE = gameBeatList.easyMode;
                ArtworkUnlocked = gameBeatList.artUnlocked;
                sModeUnlocked = gameBeatList.superMode;
                superModeON = gameBeatList.sModeON;
            }
            catch (Exception e)
            {
                BeatGameList b = new BeatGameList();

                b.cleared = new bool[11];

                for (int i = 0; i < 10; i++)
                    b.cleared[i] = false;

                b.difficulty = GameDifficulty;
                b.easyMode = EASY_MODE;
                b.versusTime = userMatchTime;
                b.artUnlocked = ArtworkUnlocked;
                b.superMode = sModeUnlocked;
                b.sModeON = superModeON;
                gameBeatList = b;
            }
        }
        /// <summary>
        /// Serializes gameDatum to a temp file in the container, then deletes highscores.sav and
        /// moves the temp file into its place, so the old file is removed only after serialization
        /// has finished.
        /// </summary>
        private static void DoSaveGame(StorageDevice device)
        {
            // Open a storage container.
            StorageContainer container = device.OpenContainer("Battle-X");

            // Get the path of the save game.
            string filename = Path.Combine(container.Path, "highscores.sav");
            string temp = Path.Combine(container.Path, "temp");

            //create a temporary file
            FileStream stream = File.Open(temp, FileMode.OpenOrCreate);
            XmlSerializer serializer = new XmlSerializer(typeof(List<SaveGameData2>));
            serializer.Serialize(stream, gameDatum);
            // Close the file.
            stream.Close();
             // Delete the old file.
            File.Delete(filename);
            // Replace with file
            File.Move(temp, filename);
           
            // Dispose the container.
            container.Dispose();
        }
        /// <summary>
        /// Copies the current options and unlocks into gameBeatList, then writes it with the same
        /// temp-file swap; cleared is left as it is, since Victory sets those slots.
        /// </summary>
        private static void DoSaveGame(StorageDevice device, String FileName)
        {
            // Open a storage container.
            StorageContainer container = device.OpenContainer("Battle-X");

            // Get the path of the save game.
            string filename = Path.Combine(container.Path, FileName);
            string temp = Path.Combine(container.Path, "temp");

            if (container != null)
            {
                gameBeatList.difficulty = GameDifficulty;
                gameBeatList.easyMode = EASY_MODE;
                gameBeatList.versusTime = userMatchTime;
               
                gameBeatList.artUnlocked = ArtworkUnlocked;
                gameBeatList.superMode = sModeUnlocked;
                gameBeatList.sModeON = superModeON;
            
            }
            //create a temporary file
            FileStream stream = File.Open(temp, FileMode.OpenOrCreate);
            XmlSerializer serializer = new XmlSerializer(typeof(BeatGameList));
            serializer.Serialize(stream, gameBeatList);
            // Close the file.
            stream.Close();
            // Delete the old file.
            File.Delete(filename);
            // Replace with file
            File.Move(temp, filename);

            // Dispose the container.
            container.Dispose();
        }
        #endregion
        /// <summary>
        /// Keyboard callback. The returned text is treated as empty when null, cut to 10
        /// characters, and every character outside printable ASCII 32..126 becomes ?; a row with
        /// slot 0's character and total score is then added to the table.
        /// </summary>
        void OnShowKeyboardInputSubmit(IAsyncResult result)
        {
            highScoreName = Guide.EndShowKeyboardInput(result);
            try
            {
                if (highScoreName == null) highScoreName = "";
                if (highScoreName.Length > 10) highScoreName = highScoreName.Substring(0,10);
                char[] t = highScoreName.ToCharArray();
                for (int i = 0; i < t.Length; i++)
                {
                    if (t[i] < 32 || t[i] > 126)
                        t[i] = '?';
                }
                highScoreName = "";
                foreach (char t2 in t)
                    highScoreName += t2;
                SaveGameData2 entry = new SaveGameData2();
                entry.PlayerNames = highScoreName;
                entry.PlayerCharacterUsed = gamers[0].character;
                entry.PlayerScores = gamers[0].score_total;
                gameDatum.Add(entry);

                // After the best-first sort, index 10 is the lowest of eleven rows and is dropped
                // to keep ten; this assumes the table held ten rows before the add.
                gameDatum.Sort(delegate(SaveGameData2 s1, SaveGameData2 s2) { return s1.PlayerScores.CompareTo(s2.PlayerScores); });
                gameDatum.Reverse();
                gameDatum.RemoveAt(10);


                // Signals Continue or Credits that the table is final and can be written next
                // frame.
                GameSaveReady = true;

            }
            catch (Exception e)
            {
                throw e;
            }


        }

        /// <summary>
        /// Opens the name prompt only when slot 0's total is strictly greater than the lowest row.
        /// With a lowest row of 0, a total of 150 opens it and a total of 0 does not; without the
        /// prompt GameSaveReady is set at once.
        /// </summary>
        public void SaveHighScore()
        {
            bool add = false;
            if (gamers[0].score_total > gameDatum[gameDatum.Count - 1].PlayerScores)
                add = true;
            if (add)
            {
                result2 = Guide.BeginShowKeyboardInput(gamers[0].player_num, "Top Ten Entry", "Please enter your name (only first 8 characters will be accepted)", highScoreName, new AsyncCallback(OnShowKeyboardInputSubmit), null);

            }
            else
            {
                GameSaveReady = true;
            }
        }
        /// <summary>
        /// Writes the table only to a connected device; without one the call only clears
        /// GameSaveRequested.
        /// </summary>
        public void SaveHighScoreData()
        {
            try
            {
                if (device != null)
                    if (device.IsConnected)
                    {
                        DoSaveGame(device);
                    }
                GameSaveRequested = false;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// Same for the progress file gamesave.sav.
        /// </summary>
        public void SaveGameProgress()
        {
            try
            {
                if (device != null)
                    if (device.IsConnected)
                    {
                        DoSaveGame(device,"gamesave.sav");
                    }
                GameSaveRequested = false;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <STATE LOGIC>
        /// Handles all player input/movement/rules/logic with the game
        /// Method is based on the Current Gstate we are in which decides what to do
        /// </summary>        
        /// <STATE LOGIC>
        /// </STATE LOGIC>
        protected override void Update(GameTime gameTime)
        {
            // if the Xbox guide is visible return.
            if (Guide.IsVisible)
            {
                // While the Guide overlay is up only the components update, so every state, timer
                // and the idle count pause.
                base.Update(gameTime);
                return;
            }
            // Pad 1 state is read now and stored as PrevGamePadState at the end of the frame.
            var currentPadState = GamePad.GetState(PlayerIndex.One);

            // Elapsed time of this frame. With the 15000 ms boot limit, timeOut latches after
            // fifteen seconds of counting and stays set until a state clears it.
            double ms = gameTime.ElapsedGameTime.TotalMilliseconds;
            gt = gameTime;
            if (timeOn)
                timeoutCount += ms;
            else
                timeoutCount = 0;
            if (timeoutCount > TimeOutLimit)
                timeOut = true;

           
            // Menu input defaults to the menu slot. A press counts only when the matching released
            // flag is true, and handlers clear that flag after acting so one press triggers once.
            bool start = gamers[veryFirst].controller_state[(int)control.start], StartRelease = gamers[veryFirst].StartReleased;
            bool a = gamers[veryFirst].controller_state[(int)control.a], ARelease = gamers[veryFirst].Areleased;
            bool sRB;

            #region CHANGING PLAYER FOR CONTROLLER - TEMPORARY FIX 
            // On the idle screens the first slot, in slot order, pressing Start, A or B swaps its
            // PlayerIndex into slot 0. If pad Three presses A, slot 0 takes PlayerIndex.Three and
            // slot 2 takes PlayerIndex.One, so later menus follow the pad that pressed.
            if (Gstate == GameState.Started || Gstate == GameState.Intro || Gstate == GameState.Bios
                || Gstate == GameState.TopScores || Gstate == GameState.StartScreen)
            {
                foreach (player p in gamers)
                {
                    if ((p.controller_state[(int)control.start] && p.StartReleased) ||
                        (p.controller_state[(int)control.a] && p.Areleased) ||
                        (p.controller_state[(int)control.b] && p.Breleased))
                    {
                        // Pressing on the pad already in slot 0 stops the scan without a swap.
                        if (p.player_num != gamers[0].player_num)
                        {
                            PlayerIndex temp = gamers[0].player_num;
                            gamers[0].player_num = p.player_num;
                            p.player_num = temp;
                            veryFirst = 0;
                            firstSelected = true;
                        }
                        break;
                    }
                }
            }
            else if(Gstate != GameState.PauseMenu)
            {
                // Outside the idle screens and the pause menu, start and its released flag are
                // ORed across active slots; both build up as the loop runs, and the first slot
                // where both are true becomes StartPressedPlayerNum, the player who opens the
                // pause menu.
                for (int i = 0; i < gamers.Length; i++)
                {
                    if (gamers[i].active)
                    {
                        if (gamers[i].controller_state[(int)control.start])
                            start = true;
                        if (gamers[i].StartReleased)
                            StartRelease = true;
                        if (start && StartRelease)
                        {
                            StartPressedPlayerNum = i;
                            break;
                        }
                    }
                }
            }
            #endregion
            switch (Gstate)
            {
                case GameState.Booting:
                    // Leaves boot only when both the 15-second limit has passed and the resource
                    // thread has finished; the character thread starts only then.
                    if (timeOut && resourcesLoaded)
                    {
                        //thread to load all character textuers
                        characterThread.Start();
                        try
                        {
                           // Slot 0's Start flag is consumed so the press that might end boot does
                           // not also skip the logo.
                           gamers[0].StartReleased = false; 


                            Gstate = GameState.LoadTextures;

                            // The next idle step waits 5 seconds; placeholder scores are generated
                            // now so TopScores has rows before any storage is chosen.
                            TimeOutLimit = 5000;
                            timeoutCount = 0;
                            GenerateData();
                            timeOut = false;

                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    break;
                case GameState.LoadTextures:
                    {
                        try
                        {
                            // Plays the logo sound and moves straight to Started; the loading
                            // percentage in Draw belongs to this state.
                            logoCue.Play();
                            
                            Gstate = GameState.Started;
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    break;
                #region Pregame
                // Pre-fight countdown: world, platforms and camera update while matchTimer runs
                // the 3000 ms set in Loading; Draw shows READY and then FIGHT after 2000 ms.
                case GameState.PreGame:
                    PlayMusic(ref gmusic, bg_name);

                    matchTimer.Update(ref gameTime);
                    levelPlatforms.Update();
                    playCamera.Update(ref gamers);
                    if (matchTimer.TimerDone())
                    {
                        // The same timer then becomes the match clock: 120000 ms for arcade, team
                        // and practice, or userMatchTime times 1000 in Versus, so 180 seconds
                        // gives 180000 ms.
                        if (Gtype != GameType.Versus)
                            matchTimer.SetTimer(120000);
                        else
                            matchTimer.SetTimer(userMatchTime * 1000);
                        matchTimer.StartTimer();
                        PlaySound(ref ready, "fight",ref SBank);
                        // The pause menu is built here so it exists before the first Start press
                        // in PlayGame; practice gets the six-item version.
                        if (Gtype == GameType.Practice)
                            CreatePracticePauseMenu();
                        else
                            CreatePauseMenu();
                        Gstate = GameState.PlayGame;
                    }
                    break;
                #endregion
                #region Loading Prelude
                // Loads the chosen fighter's story picture and text and shows them under a
                // 10-second limit; select music stops and the story cue becomes emusic.
                case GameState.LoadPrelude:
                    smusic.Stop(AudioStopOptions.Immediate);
                    emusic = m_SoundBank.GetCue("story");
                    titleimage = content.Load<Texture2D>("Content\\backgrounds\\story_bg");
                    ending = content.Load<Texture2D>("Content\\graphics\\story\\" + single_player_Name);
                    endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\story\\" + single_player_Name + "_story.txt");



                    Gstate = GameState.Prelude;
                    TimeOutLimit = 10000;
                    timeoutCount = 0;
                    timeOut = false;
                    break;
                #endregion Loading Prelude
                #region Prelude
                case GameState.Prelude:
                    PlayMusic(ref emusic, "story");
                    // Start or A leaves the story for Loading; select music starts through
                    // PlayMusic before emusic is stopped.
                    if ((start && StartRelease == true)
                        || (a && ARelease == true))
                    {
                      
                        PlaySound(ref selected, "selected",ref SBank);
                        PlayMusic(ref smusic, "selmusic");
                        a = false;
                        Gstate = GameState.Loading;
                        TimeOutLimit = 5000;
                        timeoutCount = 0;
                        timeOut = false;
                       
                        emusic.Stop(AudioStopOptions.Immediate);
                    }
                    break;
                #endregion Prelude
                #region Play Game
                case GameState.PlayGame:
                    {
                        try
                        {
                            // Stage music named after the stage; PlayMusic also resumes it after
                            // the pause menu paused it.
                            PlayMusic(ref gmusic, bg_name);

                            // Any PlayGame frame ends the pause overlay.
                            if (paused)
                                paused = false;

                            // Fighter collision runs only while no super freeze is active. player1
                            // always checks the other three; each other player checks only while
                            // active, so every pair is checked from both sides.
                            if (stimer.TimerDone())
                            {
                                #region PRIME_CHECKER
                                player1.OnCollision2(ref player2);
                                player1.OnCollision2(ref player3);
                                player1.OnCollision2(ref player4);
                                if (player2.active)
                                {
                                    player2.OnCollision2(ref player1);
                                    player2.OnCollision2(ref player3);
                                    player2.OnCollision2(ref player4);
                                }
                                if (player3.active)
                                {
                                    player3.OnCollision2(ref player1);
                                    player3.OnCollision2(ref player2);
                                    player3.OnCollision2(ref player4);
                                }
                                if (player4.active)
                                {
                                    player4.OnCollision2(ref player1);
                                    player4.OnCollision2(ref player2);
                                    player4.OnCollision2(ref player3);
                                }
                                #endregion
                            }
                            /** check all players vs terrain */
                            for (int i = 0; i < gamers.Length; i++)
                                if (gamers[i].active)
                                {
                                    // Terrain collision for each active slot. The first frame a
                                    // fighter is KO, TAG marks it as counted and num_playing drops
                                    // by one, so three fighters with one knocked out leaves 2.
                                    levelPlatforms.OnCollision(ref gamers[i]);
                                    if (gamers[i].KO && !gamers[i].TAG)
                                    {
                                        gamers[i].TAG = true;
                                        num_playing--;
                                    }
                                }
                            levelPlatforms.Update();

                            playCamera.Update(ref gamers);

                            // Viewport and both audio engines are refreshed every match frame;
                            // XACT engines need Update called regularly for cues to progress.
                            mainViewport = graphics.GraphicsDevice.Viewport;
                            /** Audio Updates */
                            m_AudioEngine.Update();
                            AEngine.Update();
                            /** update the displayinfo */

                            gamedisplay.Update(ref gamers);

                            //start button handler - pause mechanism
                            if (start && StartRelease)
                            {
                                // Pausing loads the pausing fighter's bios file for the move list
                                // and drops its first five lines; in easy mode each remaining line
                                // keeps only the part after its last comma, so a,b,c becomes c.
                                // The controller diagram goes into ending for the controller page.
                                paused = true;
                                endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\bios\\" + gamers[StartPressedPlayerNum].character + "_bios.txt");
                                string[] words = endingText.Split('\n');
                                endingText = "";
                                for (int j = 5; j < words.Length; j++)
                                {
                                    if(EASY_MODE == 1)
                                    {
                                        string[] word = words[j].Split(',');
                                        if (word.Length > 1)
                                            words[j] = word[word.Length - 1];
                                    }
                                    endingText += words[j] + '\n';
                                }
                                // Every fighter's sounds are paused with PauseSounds(true) before
                                // the pause state takes over.
                                foreach (player p in gamers)
                                    p.PauseSounds(true);
                                Gstate = GameState.PauseMenu;
                                ending = content.Load<Texture2D>("Content\\graphics\\controller\\xbox_controller");
                            }
                            /*
                             * If Victory Timer is done, state winner
                             * Create  variable bool match_victory in the event of 2
                             * checking for players.  Checks if time is up or anyone KO'd
                             * or even if 1 player is left on screen.  Assigns a winner,
                             * sets up victory timer (how long screen stands pending on win animation'
                             * and then plays winning sound.  Goes to the Victory GState
                             */ 
                            victoryTimer.Update(ref gameTime);
                            // The match clock stops once a winner has been decided.
                            if(!match_victory)
                                matchTimer.Update(ref gameTime);
                            // Versus ends when one fighter is left: the last active, not-KO slot
                            // is the winner, its stage score is added to its total, and
                            // num_playing becomes 0 so neither this block nor the next fires
                            // again.
                            if (num_playing == 1 && Gtype == GameType.Versus)
                            {
                                match_victory = true;
                                for(int i = 0;i < gamers.Length; i++)
                                    if (gamers[i].active && !gamers[i].KO)
                                    {
                                        gamers[i].WIN = true;
                                        winner = (PlayerIndex)i;
                                    }

                                playCamera.LookAt(ref gamers[(int)winner]);
                                gamers[(int)winner].score_total += gamers[(int)winner].score_now;
                                victoryTimer.StartTimer();
                                num_playing = 0;
                            }
                            // In arcade, versus and team play, time up, one fighter left, or no
                            // human standing ends the match unless a winner is already set. The
                            // winner is the healthiest active fighter. A human winner advances
                            // roster_Position and banks the stage score; an AI winner marks the
                            // run as lost and sets the name back to nobody.
                            if (Gtype == GameType.Single || Gtype == GameType.Versus || Gtype == GameType.TeamVS)
                            {
                                if ((matchTimer.TimerDone() || num_playing == 1 ||!Humans.Exists(IsHumanAlive)) && !match_victory)
                                {
                                    winner = (PlayerIndex)PickWinner(ref gamers);
                                    gamers[(int)winner].WIN = true;
                                    playCamera.LookAt(ref gamers[(int)winner]);

                                    gamers[(int)winner].winCue.Play(soundFXVolume, soundFXPitch, soundFXPan, false);

                                    match_victory = true;
                                    victoryTimer.StartTimer();
                                    num_playing = 0;
                                    if (!gamers[(int)winner].AI)
                                    {
                                        roster_Position++;
                                        gamers[(int)winner].score_total += gamers[(int)winner].score_now;
                                    }
                                    else
                                    {
                                        single_player_Defeated = true;
                                        single_player_Name = "nobody";

                                    }


                                }
                            }
                            // After the 3000 ms victory delay, stage music and fireball sounds
                            // stop, the winner sound plays and Victory takes over.
                            if (victoryTimer.TimerDone() && match_victory)
                            {
                                if (gmusic.IsPlaying) gmusic.Stop(AudioStopOptions.Immediate);
                                foreach (player gh in gamers)
                                    gh.StopFireballSoundFX();
                                PlaySound(ref ready, "winner", ref SBank);
                                Gstate = GameState.Victory;
                            }
                           
                            #region camera checks


                            /** Do block power up code*/
                            if (SuperON)
                            {
                                // Super freeze: stimer runs for 1000 ms, the camera zooms toward
                                // the supered fighter with the given speed and limit, and SuperON
                                // is cleared so the freeze starts once.
                                stimer.SetTimer(1000);
                                stimer.StartTimer();

                                for (int i = 0; i < gamers.Length; i++)
                                    if (gamers[i].supered)
                                    {
                                        playerSUPER_Index = i;
                                        gamers[i].supered = false;
                                    }


                                playCamera.SetZoomSpeed(0.02f, 16.0f);
                                playCamera.LookAt(ref gamers[playerSUPER_Index]);
                                SuperON = false;
                            }

                            // stimer advances every match frame, so the freeze ends one second
                            // after it started.
                            stimer.Update(ref gameTime);
                            #endregion
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    break;
                #endregion Play Game
                #region Pause Game
                // Pause menu, read only from the pausing slot's pad; stage music is paused, not
                // stopped, so PlayMusic later resumes it from the same point.
                case GameState.PauseMenu:
                    if (gmusic.IsPlaying)
                        gmusic.Pause();
                    t1.Update(ref gameTime);
                    // A needs its released flag; B is read straight from the pad's button state
                    // together with its released flag.
                    a = gamers[StartPressedPlayerNum].controller_state[(int)control.a] && gamers[StartPressedPlayerNum].Areleased;
                    bool back = gamers[StartPressedPlayerNum].currentState.Buttons.B == ButtonState.Pressed && gamers[StartPressedPlayerNum].Breleased;
                    #region CHECK VERTICAL
                    bool up = gamers[StartPressedPlayerNum].controller_state[(int)control.dup] || gamers[StartPressedPlayerNum].controller_state[(int)control.up];
                    bool down = gamers[StartPressedPlayerNum].controller_state[(int)control.ddown] || gamers[StartPressedPlayerNum].controller_state[(int)control.down];
                    #endregion
                    // Every item is told the current cursor each frame so it can draw itself
                    // highlighted or not.
                    for (int i = 0; i < myStartMenu[0].Count; i++)
                        myStartMenu[0][i].Update(startMenuPosition, ref gameTime);
                    int oldStartMenu = startMenuPosition;
                    if (!showController && !ShowMoves)
                    {
                        // Cursor moves at most once per 200 ms, and only while neither the
                        // controller page nor the move list is open. The last index is 3 for the
                        // normal menu, 5 in practice and 1 during the Yes/No confirmation, and the
                        // cursor is clamped, not wrapped.
                        if (t1.TimerDone())
                        {

                            t1.StartTimer();
                            int lastPosition = 3;
                            if (Gtype == GameType.Practice)
                                lastPosition = 5;
                            if (AskAgain) lastPosition = 1;
                            if (up)
                                startMenuPosition--;
                            else if (down)
                                startMenuPosition++;
                            if (startMenuPosition < 0)
                                startMenuPosition = 0;
                            else if (startMenuPosition > lastPosition)
                                startMenuPosition = lastPosition;
                            if (oldStartMenu != startMenuPosition)
                                PlaySound(ref menu_Selection, "menu", ref SBank);
                        }
                    }
                    // B closes, in order of priority, the controller page, the move list, or the
                    // confirmation by rebuilding the pause menu; with none of these open it
                    // resumes the match.
                    if (back)
                    {
                        if (showController)
                        {
                            showController = false;
                            PlaySound(ref exitMenu, "exit",ref SBank);
                        }
                        else if (ShowMoves)
                        {
                            ShowMoves = false;
                            PlaySound(ref exitMenu, "exit",ref SBank);
                        }
                        else if (AskAgain)
                        {
                            DeleteMenu(ref myStartMenu);
                            AskAgain = false;
                          
                            if (Gtype == GameType.Practice)
                                CreatePracticePauseMenu();
                            else
                                CreatePauseMenu();
                            PlaySound(ref exitMenu, "exit", ref SBank);
                        }
                        else
                        {

                            startMenuPosition = 0;
                            Gstate = GameState.PlayGame;
                            PlaySound(ref menu_Selection, "selected",ref SBank);
                        }
                        gamers[StartPressedPlayerNum].Breleased = false;
                    }
                    if (a)
                    {
                        if(!showController && !ShowMoves)
                            PlaySound(ref selected, "selected",ref SBank);
                        // In the confirmation, Yes (0) goes to the title and clears every slot's A
                        // flag so the title does not see the same press; No rebuilds the pause
                        // menu with the cursor at 0.
                        if(AskAgain)
                        {
                            AskAgain = false;
                            if(startMenuPosition == 0)
                            {
                                Gstate = GameState.QuitToMain;
                                DeleteMenu(ref myStartMenu);
                                foreach (player j in gamers)
                                    j.Areleased = false;
                            }
                            else
                            {
                                DeleteMenu(ref myStartMenu);
                                if (Gtype == GameType.Practice)
                                    CreatePracticePauseMenu();
                                else
                                    CreatePauseMenu();
                                startMenuPosition = 0;                                
                            }
                            gamers[StartPressedPlayerNum].Areleased = false;
                        }
                        else if (Gtype == GameType.Practice)
                        {

                            // Practice items: 0 Continue, 1 Move List, 2 Controller, 3 A.I.
                            // toggle, 4 back to selection, 5 Quit confirmation. Items 3 and 4 act
                            // only when slot 0 paused.
                            switch (startMenuPosition)
                            {
                                case 0:
                                    QuietAllProjectiles();
                                    Gstate = GameState.PlayGame;
                                    break;
                                case 1:
                                    ShowMoves = true;

                                    break;
                                case 2:
                                    showController = true;

                                    break;
                                case 3:
                                    if (StartPressedPlayerNum != 0)
                                        break;
                                    // Turning A.I. off also clears each bot's AI state; item 3's
                                    // label is rewritten in place, and every bot's AI flag then
                                    // follows practice_AI_ON.
                                    if(practice_AI_ON)
                                    {
                                        practice_AI_ON = false;
                                        myStartMenu[0][3].text = "A.I.: OFF";
                                        foreach(player p4 in Bots)
                                            p4.ClearAI();
                                    }
                                    else
                                    {
                                        practice_AI_ON = true;
                                        myStartMenu[0][3].text = "A.I.: ON";
                                    }
                                    foreach (player p3 in Bots)
                                        p3.AI = practice_AI_ON;
                                    break;
                                case 4:
                                    if (StartPressedPlayerNum != 0)
                                        break;
                                    // Back to selection destroys every active bot and marks the
                                    // run as not in progress before QuitToSelect rebuilds the
                                    // select screen.
                                    single_player_Defeated = true;
                                    foreach (player p4 in Bots)
                                        if (p4.active)
                                            p4.DestroyPlayer();

                                    DeleteMenu(ref myStartMenu);
                                    Gstate = GameState.QuitToSelect;

                                    break;
                                case 5:
                                    DeleteMenu(ref myStartMenu);
                                    AskAgain = true;
                                    CreateContinueMenu();
                                    break;
                            }


                        }
                        else
                        {
                            // Normal pause items: 0 resumes, 1 shows the move list, 2 the
                            // controller, 3 opens the confirmation.
                            switch (startMenuPosition)
                            {
                                case 0:
                                    Gstate = GameState.PlayGame;
                                    break;
                                case 1:
                                    ShowMoves = true;

                                    break;
                                case 2:
                                    showController = true;
                                    break;
                                case 3:
                                    DeleteMenu(ref myStartMenu);
                                    AskAgain = true;
                                    CreateContinueMenu();
                                    break;
                            }
                        

                        }
                        
                        // The A press is consumed whatever it chose.
                        gamers[StartPressedPlayerNum].Areleased = false;
                    }
                    break;
                #endregion Pause Game
                case GameState.Victory:
                    // Victory music plays on gmusic until a choice is made.
                    PlayMusic(ref gmusic, "winnerMusic");
                    switch (Gtype)
                    {
                        // Versus: only the winner's pad continues, after the 200 ms guard; a trial
                        // goes to the title, otherwise back to character selection.
                        case GameType.Versus:
                            t1.Update(ref gameTime);
                            a = gamers[(int)winner].controller_state[(int)control.a] && gamers[(int)winner].Areleased;
                            up = gamers[(int)winner].controller_state[(int)control.dup] || gamers[(int)winner].controller_state[(int)control.up];
                            down = gamers[(int)winner].controller_state[(int)control.ddown] || gamers[(int)winner].controller_state[(int)control.down];
                            
                            
                            if(t1.TimerDone())
                            {
                                t1.StartTimer();
                                if(a)
                                {
                                    if(Guide.IsTrialMode)
                                        Gstate = GameState.QuitToMain;
                                    else
                                        Gstate = GameState.QuitToSelect;
                                    gamers[(int)winner].Areleased = false;
                                }
                            }
                            break;
                        case GameType.TeamVS:
                        case GameType.Single:
                            t1.Update(ref gameTime);
                            // Arcade and team use the menu pad. A lost run opens Continue with a
                            // 10-second countdown; a won stage goes back to selection for the next
                            // opponent or, after the eleventh win, unlocks extras and loads the
                            // ending.
                            a = a && ARelease;
                            if(a)
                            {
                                PlaySound(ref menu_Selection, "selected", ref SBank);
                                gamers[veryFirst].Areleased = false;
                                if(single_player_Defeated && (Gtype == GameType.Single || Gtype == GameType.TeamVS))
                                {
                                    
                                    DeleteMenu(ref myStartMenu);
                                    CreateContinueMenu();
                                    Gstate = GameState.Continue;
                                    matchTimer.SetTimer(10000);
                                    matchTimer.StartTimer();
                                    player1.Areleased = false;
                                }
                                else if (Gtype == GameType.Versus)
                                    Gstate = GameState.QuitToSelect;
                                else
                                {                                    
                                    if (Guide.IsTrialMode)
                                    {
                                        Gstate = GameState.QuitToMain;
                                        // Returns at once, so the end-of-frame fighter updates and
                                        // base.Update are skipped this frame.
                                        return;
                                    }
                                    else if (roster_Position == 11)
                                    {
                                        // Super mode needs team play at difficulty 7 or 8; artwork
                                        // needs difficulty 5 or more.
                                        if (Gtype == GameType.TeamVS && GameDifficulty > 6)
                                            sModeUnlocked = true;
                                        if (GameDifficulty > 4 && !ArtworkUnlocked)
                                            ArtworkUnlocked = true;
                                        Gstate = GameState.LoadEnding;
                                        // Marks the slot whose enum name, lowercased with hyphens
                                        // removed, equals player1's character with hyphens
                                        // removed; the progress file is then written unless the
                                        // Guide is up.
                                        for (int i = 0; i <= 10; i++)
                                            if(((characters)i).ToString().ToLower().Replace("-","").Equals(player1.character.Replace("-", "")))
                                                gameBeatList.cleared[i] = true;
                                        if(!Guide.IsVisible)
                                            SaveGameProgress();
                                    }
                                    else
                                        Gstate = GameState.QuitToSelect;
                                }
                            }
                            break;
                    }
                    break;
                case GameState.Continue:
                    // Continue screen: stage music stops, matchTimer counts the 10 seconds, and t1
                    // paces the Yes/No cursor, clamped to 0..1.
                    a = gamers[veryFirst].controller_state[(int)control.a] && gamers[veryFirst].Areleased;
                    if (gmusic.IsPlaying)
                        gmusic.Stop(AudioStopOptions.Immediate);
                    matchTimer.Update(ref gameTime);
                    t1.Update(ref gameTime);
                    up = gamers[veryFirst].controller_state[(int)control.dup] || gamers[veryFirst].controller_state[(int)control.up];
                    down = gamers[veryFirst].controller_state[(int)control.ddown] || gamers[veryFirst].controller_state[(int)control.down];
                    if (t1.TimerDone() && !Guide.IsVisible)
                    {
                        int oldPosition = startMenuPosition;
                        t1.StartTimer();
                        if (up)
                            startMenuPosition--;
                        else if (down)
                            startMenuPosition++;
                        if (startMenuPosition < 0)
                            startMenuPosition = 0;
                        else if (startMenuPosition > 1)
                            startMenuPosition = 1;
                        if(oldPosition != startMenuPosition)
                            PlaySound(ref menu_Selection, "menu", ref SBank);
                        for (int i = 0; i < myStartMenu[0].Count; i++)
                            myStartMenu[0][i].Update(startMenuPosition, ref gameTime);
                    }
                    // A starts the score step first; the menu choice is acted on once
                    // GameSaveReady comes back, at once or after the name prompt.
                    if (a)
                    {
                        PlaySound(ref menu_Selection, "selected",ref SBank);
                        if(!Guide.IsVisible)
                            SaveHighScore();
                        gamers[0].Areleased = false;
                    }
                    if(GameSaveReady && !Guide.IsVisible)
                    {
                        GameSaveReady = false;
                        // Once the table is written, Yes resets every fighter's scores and returns
                        // to selection and No goes to the title; the menu is deleted either way
                        // and the switch ends for this frame.
                        SaveHighScoreData();
                       
                        switch (startMenuPosition)
                        {
                            case 0:
                               
                                    foreach (player p in gamers)
                                        p.ResetScores();
                                    Gstate = GameState.QuitToSelect;
                                
                                break;
                            case 1:
                                Gstate = GameState.QuitToMain;
                                break;
                        }
                        DeleteMenu(ref myStartMenu);
                        break;
                    }
                    // When the countdown runs out the answer is forced to No and the same score
                    // step starts.
                    if (matchTimer.TimerDone() && !Guide.IsVisible)
                    {
                        startMenuPosition = 1;
                        SaveHighScore();
                    }
                    break;
                #region Title and Select Screens
                case GameState.Started:
                    // Title zoom: while the view's z translation is below -1.5 it moves 0.05
                    // toward zero each frame.
                    if(viewMatrix.Translation.Z < -1.5 && gameTime.ElapsedGameTime.Milliseconds % 16.666 >=0 )
                        viewMatrix*=Matrix.CreateTranslation(0,0,0.05f);
                    quad.SetSize(1f, 1f);
                    quadEffect.Texture = gameinfo;
                    quadEffect.View = viewMatrix;
                     
                    // A timeout advances whether or not the fighters are loaded; a Start or A
                    // press advances only once they are. The limit is raised, not reset, so with
                    // the count near 5000 the intro lasts until 40000, about 35 seconds more.
                    if (timeOut || ((start && StartRelease != false) || (a && ARelease != false)) && charactersLoaded)
                    {
                        if((start && StartRelease == true) || (a && ARelease == true))
                            PlaySound(ref selected, "selected",ref SBank);
                        player1.StartReleased = false;
                        endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\mainStory.txt");
                        titleimage = content.Load<Texture2D>("Content\\backgrounds\\blue");

                        Gstate = GameState.Intro;
                        TimeOutLimit += 35000;
                        timeOut = false;
                        // The default camera is restored before leaving, so the next use of
                        // Started zooms from the same place.
                        viewMatrix= Matrix.CreateLookAt(new Vector3(0, 0, 10), Vector3.Zero, Vector3.Up);
                        PlayMusic(ref emusic, "load");
                    }
                    break;
                case GameState.Intro:

                    // The intro ends on timeout or a press; the limit grows by another 20000,
                    // giving the title screen about 20 seconds before the bios cycle starts.
                    if (timeOut || (start && StartRelease != false) || (a && ARelease != false))
                    {
                        if ((start && StartRelease == true) || (a && ARelease == true))
                            PlaySound(ref selected, "selected",ref SBank);
                        player1.StartReleased = false;
                        Gstate = GameState.StartScreen;
                        timeOut = false;
                        TimeOutLimit += 20000;
                        titleimage = content.Load<Texture2D>("Content\\graphics\\titlescreen");
                        PlayMusic(ref startscreenCue, "startscreen");
                    }
                    break;
                case GameState.StartScreen:
                    {
                        try
                        {
                            // A here is the raw button state; its released flag is read into
                            // ARelease separately.
                            back = gamers[veryFirst].currentState.Buttons.B == ButtonState.Pressed && gamers[veryFirst].Breleased;
                            a = gamers[veryFirst].currentState.Buttons.A == ButtonState.Pressed;
                            ARelease = gamers[veryFirst].Areleased;
                            /** play the startscreen */

                            if (emusic.IsPlaying)
                                emusic.Stop(AudioStopOptions.Immediate);
                            // An idle title screen moves to the bios of roster entry bios_Pos
                            // under a new 10-second limit.
                            if (timeOut)
                            {
                                Gstate = GameState.Bios;
                                TimeOutLimit = 10000;
                                timeoutCount = 0;
                                timeOut = false;
                                ending = content.Load<Texture2D>("Content\\graphics\\select\\" + arcade_Roster[bios_Pos]);
                                endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\bios\\" + arcade_Roster[bios_Pos] + "_bios.txt");
                            }
                            else if ((start && StartRelease != false) || (a && ARelease != false))
                            {
                                PlaySound(ref selected, "selected", ref SBank);
                                gamers[veryFirst].StartReleased = false;
                                gamers[veryFirst].Areleased = false;
                                // Pressing stops the idle timer and builds the main menu. Before
                                // storage is settled, a gamer already signed in on this pad goes
                                // straight to device selection; otherwise the sign-in flow starts.
                                timeOn = false;
                                CreateMainMenu();

                                if (!STORAGE_SELECTED)
                                {
                                    #region Signing IN
                                    bool signedIn = false;
                                    foreach (SignedInGamer person in SignedInGamer.SignedInGamers)
                                    {
                                        if (person.PlayerIndex == gamers[veryFirst].player_num)
                                        {
                                            signedIn = true;
                                            gamerTAG = person.Gamertag;
                                        }

                                    }
                                    if (!signedIn && !Guide.IsVisible)
                                    {
                                        
                                        signIN = true;
                                        wait = true;
                                    }
                                    else
                                        GameSaveReady = true;
                                    
                                    #endregion
                                }
                                else
                                    Gstate = GameState.StartMenu;
                           
                            }
                            // Sign-in flow. The first pass shows the sign-in Guide once and
                            // returns; after it closes, the pad is checked again, a gamer found
                            // there moves on to device selection, and none found raises the
                            // no-save warning. On the warning, A continues with placeholder data
                            // and B clears it so the sign-in Guide can be shown again.
                            if (signIN)
                            {
                                { 
                                #region Dealing with Signin and Storage
                                    if (!askStorage)
                                    {
                                        #region Signin Again
                                        bool signedIn = false;
                                        foreach (SignedInGamer person in SignedInGamer.SignedInGamers)
                                        {
                                            if (person.PlayerIndex == gamers[veryFirst].player_num)
                                            {
                                                signedIn = true;
                                                gamerTAG = person.Gamertag;
                                            }

                                        }
                                        if (!signedIn && !Guide.IsVisible && wait)
                                        {
                                            Guide.ShowSignIn(1, false);
                                            wait = false;
                                            // Returns straight away; the following frames are
                                            // skipped by the Guide check until it closes.
                                            return;
                                        }


                                        foreach (SignedInGamer person in SignedInGamer.SignedInGamers)
                                        {
                                            if (person.PlayerIndex == gamers[veryFirst].player_num)
                                            {
                                                signedIn = true;
                                                gamerTAG = person.Gamertag;
                                            }

                                        }
                                        if (!signedIn)
                                            askStorage = true;
                                        else
                                            GameSaveReady = true;
                                        #endregion
                                    }
                                    else
                                    {
                                        wait = false;
                                        if (a && ARelease != false)
                                        {
                                            gamers[veryFirst].Areleased = false;
                                            STORAGE_SELECTED = true;
                                            GenerateData();
                                            wait = false;
                                            askStorage = false;
                                            signIN = false;
                                            GameSaveReady = false;
                                            Gstate = GameState.StartMenu;
                                            break;
                                        }

                                        if (back)
                                        {
                                            gamers[veryFirst].Breleased = false;
                                            askStorage = false;
                                            wait = true;
                                        }
                                        
                                    }
                                #endregion
                                }
                            }
                            // Device selection: opened once, then polled every frame. No device
                            // means placeholder data; a connected device gets default files
                            // created where missing and then both files loaded. The start menu
                            // follows in either case.
                            if (GameSaveReady && !Guide.IsVisible && !STORAGE_SELECTED)
                            {
                                wait = false;
                                try
                                {
                                    // Open a storage container.
                                    if (!Guide.IsVisible && !GameSaveRequested)
                                    {
                                        GameSaveRequested = true;
                                        result = Guide.BeginShowStorageDeviceSelector
                                           (gamers[0].player_num, null, null);
                                    }

                                    if (GameSaveRequested)
                                    {
                                        // Check if the async operation completed
                                        if (result.IsCompleted)
                                        {


                                            device = Guide.EndShowStorageDeviceSelector(result);
                                            if (device == null)
                                            {
                                                GameSaveReady = false;
                                                STORAGE_SELECTED = true;
                                                GenerateData();
                                            }
                                            else
                                            if (device.IsConnected)
                                            {
                                                GameSaveReady = false;
                                                STORAGE_SELECTED = true;
                                                Gstate = GameState.StartMenu;

                                                // Each create runs before its load so a new device
                                                // has a file to read.
                                                DoCreate(device);
                                                DoLoadGame(device);
                                                DoCreate(device, "gamesave.sav");
                                                DoLoadGame(device, "gamesave.sav");
                                            }
                                            GameSaveRequested = false;
                                            Gstate = GameState.StartMenu;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    throw e;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    break;
                case GameState.Bios:
                    {
                        if (timeOut)
                        {
                            // When the bios times out, bios_Pos advances with wrap-around, so
                            // after entry 10 comes 0; the picture of the character behind the top
                            // score is loaded for TopScores.
                            bios_Pos++;

                            bios_Pos %= CURRENT_ROSTER_TOT;
                            string topCharacter = gameDatum[0].PlayerCharacterUsed;
                            if (topCharacter.ToLower() == "jmaikbot")
                                topCharacter = "j-maik-bot";
                            ending = content.Load<Texture2D>("Content\\graphics\\select\\" + topCharacter);

                            Gstate = GameState.TopScores;
                            TimeOutLimit = 10000;
                            timeoutCount = 0;
                            timeOut = false;
                        }
                        else if ((start && StartRelease != false) || (a && ARelease != false))
                        {
                            // A press on the bios or top-scores screen returns to the title with
                            // the main menu built and the idle timer stopped.
                            PlaySound(ref menu_Selection, "selected",ref SBank);
                            gamers[veryFirst].StartReleased = false;
                            gamers[veryFirst].Areleased = false;
                            PlayMusic(ref startscreenCue, "startscreen");
                            CreateMainMenu();
                            Gstate = GameState.StartScreen;
                            timeOn = false;


                        }
                    }
                    break;
                case GameState.TopScores:
                    {
                        if (timeOut)
                        {
                            // Top scores time out back to Started with a 5-second limit and the
                            // logo sound, closing the idle loop.
                            Gstate = GameState.Started;
                            TimeOutLimit = 5000;
                            timeoutCount = 0;
                            timeOut = false;
                            startscreenCue.Stop(AudioStopOptions.Immediate);
                            PlaySound(ref logoCue, "logo");
                        }
                        else if ((start && StartRelease != false) || (a && ARelease != false))
                        {
                            PlaySound(ref menu_Selection, "selected", ref SBank);
                            gamers[veryFirst].StartReleased = false;
                            gamers[veryFirst].Areleased = false;
                            PlayMusic(ref startscreenCue, "startscreen");
                            CreateMainMenu();
                            Gstate = GameState.StartScreen;
                            timeOn = false;


                        }
                    }
                    break;
                case GameState.SelectScreen:
                    {
                        //stops and plays song change
                        if (startscreenCue.IsPlaying) startscreenCue.Stop(AudioStopOptions.Immediate);
                        PlayMusic(ref smusic, "selmusic");
                        // Character selection is handled by s_screen, which receives refs so it
                        // can change the game type, state, stage index and player count.
                        s_screen.Update(ref gamers, ref gameTime, ref Gtype, ref Gstate, ref current_bg, ref num_playing);

                    }
                    break;
                #endregion
                #region Ending
                case GameState.Ending:
                    {
                        //DO CONGRATS SESSION
                        PlayMusic(ref emusic, "ending");                      
                        // A press on the ending moves to credits: credits music on gmusic, text
                        // starting at the bottom of the screen and a 148000 ms limit.
                        if ((start && StartRelease != false) || (a && ARelease != false))
                        {
                            player1.StartReleased = false;
                            if (emusic.IsPlaying)
                                emusic.Stop(AudioStopOptions.Immediate);
                            // DO CREDITS
                            timeOut = false;
                            TimeOutLimit = 148000;
                            timeoutCount = 0;
                            if (smusic.IsPlaying)
                                smusic.Stop(AudioStopOptions.Immediate);
                            gmusic = m_SoundBank.GetCue("credits");
                            creditPos = graphics.PreferredBackBufferHeight;
                            endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\credits.txt");    
                            Gstate = GameState.Credits;
                        }
                    }
                    break;
                case GameState.Credits:
                    {
                        PlayMusic(ref gmusic, "credits");
                        // Credits rise 0.05 pixels per millisecond: a 16 ms frame moves them 0.8
                        // pixels, and the full 148 seconds about 7400 pixels.
                        creditPos -= gameTime.ElapsedGameTime.Milliseconds * 0.05f;

                        // Timeout or Start begins the score step; once GameSaveReady is set the
                        // table is written and the game returns to the title.
                        if (timeOut || (start && StartRelease != false))
                        {
                            player1.StartReleased = false;
                            timeOut = false;
                            timeoutCount = 0;
                            TimeOutLimit = 20000;
                            //Exit to main
                            if (!Guide.IsVisible)
                                SaveHighScore();
                            
                        }
                        if(GameSaveReady && !Guide.IsVisible)
                        {
                            GameSaveReady = false;
                            SaveHighScoreData();
                            titleimage = content.Load<Texture2D>("Content\\graphics\\titlescreen");
                            creditsEnded = false;
                            Gstate = GameState.QuitToMain;
                        }
                        break;
                    }
                case GameState.LoadEnding:
                    {
                        // Loads ending music, picture and text for single_player_Name and restarts
                        // the idle count at a 30-second limit before Ending.
                        emusic = m_SoundBank.GetCue("ending");
                        ending = content.Load<Texture2D>("Content\\endings\\" + single_player_Name);
                        titleimage = content.Load<Texture2D>("Content\\backgrounds\\ending_bg");
                        endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\endings\\" + single_player_Name + "_ending.txt");
                        timeOn = true;
                        timeoutCount = 0;
                        TimeOutLimit = 30000;
                        timeOut = false;
                        if (gmusic.IsPlaying)
                            gmusic.Stop(AudioStopOptions.Immediate);
                        Gstate = GameState.Ending;
                    }
                    break;
                #endregion
                #region Main Stateless GAMEPLAY!
                case GameState.Loading:
                    {
                        try
                        {

                            //resetting matchtimer
                            matchTimer.Reset();

                            // Select music keeps playing while the match assets load.
                            PlayMusic(ref smusic, "selmusic");
                            //Texture effect

                            hitFXTexture = content.Load<Texture2D>("Content\\graphics\\fx\\hit");
                            //load Fonts
                            gamefont = Content.Load<SpriteFont>("Linds");
                            //set the platforms width and add some to make allowance for walking off
                            levelPlatforms.SetBounds(new Rectangle(-totalview.Width, totalview.Height, totalview.Width, (int)level_floor));

                            //load background plane - used to be a background here
                            LoadBackground();
                            // Platforms are laid out from the stage values LoadBackground just
                            // set; the unit rectangle is 3840 * 300 / 1280 = 900 wide and 2160 /
                            // 24 = 90 tall.
                            levelPlatforms.CreatePlatforms(bg_name, ref content, new Rectangle(0, 0, (int)(totalview.Width * 300.0f / 1280.0f), (int)(totalview.Height * 1.0f / 24.0f)), platformNumber, (int)platformSeed, (int)platformOffset);
                            titleimage = content.Load<Texture2D>("Content\\backgrounds\\blue");
                            ready = SBank.GetCue("ready");
                            startMenuPosition = 0;
                            // Blocks this Update until the character thread finishes, calling
                            // PlayMusic in the loop so select music continues; no frame is drawn
                            // while it waits.
                            while (!charactersLoaded)
                                PlayMusic(ref smusic, "selmusic");
                            


                            for (int i = 0; i < gamers.Length; i++)
                                if (gamers[i].active)
                                {
                                    // In arcade or team play an AI-controlled yaatom starts with
                                    // 200 health.
                                    if ((Gtype == GameType.Single || Gtype == GameType.TeamVS) && gamers[i].character.ToLower().Equals("yaatom") && gamers[i].AI)
                                        gamers[i].health = 200;
                                    gamers[i].LoadTextures(graphics.GraphicsDevice, ref content);
                                    //move them across the field
                                    
                                    //Make them putting them where they belong
                                    gamers[i].SetBounds(totalview.Width, totalview.Height + totalview.Height / 2);
                                    gamers[i].comboOn = false;
                                    int orientation;
                                        //move them based on count
                                        if (i % 2 == 0) orientation = 1;
                                        else orientation = -1;
                                        // Fighters spread evenly by slot index: x = 3840 /
                                        // (num_playing + 1) * (i + 1) minus the fighter's scaleX,
                                        // so with two players slots 0 and 1 start near 1280 and
                                        // 2560. Even slots get orientation 1 and odd slots -1.
                                        gamers[i].SetPos((totalview.Width / (num_playing + 1)) * (i + 1) - (int)gamers[i].scaleX, view.Height / 2, orientation);
                                    

                                    // AI state is cleared, then each fighter's input timer is 1000
                                    // ms in easy mode and 200 ms otherwise.
                                    gamers[i].ClearAI();
                                    //Turns AI ON with INPUT
                                    if (EASY_MODE == 1 )
                                        gamers[i].input_timer.SetTimer(1000);
                                    else
                                        gamers[i].input_timer.SetTimer(200);
                                }

                            SuperON = false;

                            //bars
                            gamedisplay.Load(ref content, ref gamers);

                            //places players
                            gamedisplay.CreateDisplayArea(gamers.Length,view);
                            // Select music stops, the camera resets and the 3000 ms READY
                            // countdown starts for PreGame.
                            StopMusic(ref smusic, "selmusic");
                            playCamera.Reset();

                            matchTimer.SetTimer(3000);
                            matchTimer.StartTimer();
                            PlaySound(ref ready, "ready",ref SBank);

                            Gstate = GameState.PreGame;
                        }
                        catch (Exception e)
                        {
                            throw e;

                        }
                    }
                    break;
                #endregion Stateless
                #region StartMenu State
                case GameState.StartMenu:
                    {
                        try
                        {
                            // Start menu: title music plays, and the cursor moves once per 200 ms
                            // and wraps, so up from Arcade (0) lands on Quit (6).
                            PlayMusic(ref startscreenCue, "startscreen");
                            if (emusic.IsPlaying)
                                emusic.Stop(AudioStopOptions.Immediate);


                            t1.Update(ref gameTime);
                            // A needs its released flag; X is the purchase button in trial mode; B
                            // or Back returns to the title.
                            a = a && ARelease;
                            bool m = gamers[veryFirst].controller_state[(int)control.x]&&gamers[veryFirst].Xreleased;
                            sRB = gamers[veryFirst].controller_state[(int)control.b] || gamers[veryFirst].controller_state[(int)control.back];
                         
                            int newStartMenu = startMenuPosition;
                            up = false;
                            down = false;
                            if (t1.TimerDone())
                            {
                                up = gamers[veryFirst].controller_state[(int)control.dup] || gamers[veryFirst].controller_state[(int)control.up];
                                down = gamers[veryFirst].controller_state[(int)control.ddown] || gamers[veryFirst].controller_state[(int)control.down];
                                if (up)
                                {
                                    startMenuPosition--;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                else if (down)
                                {
                                    startMenuPosition++;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (startMenuPosition < 0)
                                    startMenuPosition = 6;
                                else if (startMenuPosition > 6)
                                    startMenuPosition = 0;
                                t1.StartTimer();
                            }
                            for (int i = 0; i < myStartMenu[0].Count; i++)
                                myStartMenu[0][i].Update(startMenuPosition, ref gameTime);


                            // In trial mode X opens the purchase offer with its text and picture.
                            if (m && Guide.IsTrialMode)
                            {
                                PlaySound(ref menu_Selection, "selected",ref SBank);
                                try
                                {
                                    Gstate = GameState.GameOffer;
                                }
                                catch (GamerPrivilegeException e)
                                {
                                    Gstate = GameState.ErrorPage;
                                }
                                endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\offer.txt");
                                ending = content.Load<Texture2D>("Content\\backgrounds\\offer");
                            }

                            if (a)
                            {
                                PlaySound(ref menu_Selection, "selected", ref SBank);

                                // In trial mode Assault, Practice and Options show the purchase
                                // offer instead, and Quit shows it too with exitTrial set so
                                // leaving the offer exits the game.
                                switch (startMenuPosition)
                                {
                                    case 0:
                              
                                            Gstate = GameState.SelectScreen;
                                            LoadSelectionScreens();
                                            Gtype = GameType.Single;
                                       
                                        break;
                                    case 3:
                                        if (!Guide.IsTrialMode)
                                        {
                                            Gstate = GameState.SelectScreen;
                                            LoadSelectionScreens();
                                            Gtype = GameType.Practice;
                                        }
                                        else
                                        {
                                            endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\offer.txt");
                                            ending = content.Load<Texture2D>("Content\\backgrounds\\offer");
                                            Gstate = GameState.GameOffer;
                                        }
                                        break;
                                    case 1:
                                        Gstate = GameState.SelectScreen;
                                        LoadSelectionScreens();
                                        Gtype = GameType.Versus;
                                        break;
                                    case 2:
                                        if (!Guide.IsTrialMode)
                                        {
                                            Gstate = GameState.SelectScreen;
                                            LoadSelectionScreens();
                                            Gtype = GameType.TeamVS;
                                        }
                                        else
                                        {
                                            endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\offer.txt");
                                            ending = content.Load<Texture2D>("Content\\backgrounds\\offer");
                                            Gstate = GameState.GameOffer;
                                        }
                                        break;
                                    case 4:
                                        Gstate = GameState.HowToPlay;
                                        // Instructions start at the top of the safe area;
                                        // creditPos scrolls them.
                                        creditPos = view.Top;
                                        endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\instructions.txt");
                                        break;
                                    case 5:
                                        if (!Guide.IsTrialMode)
                                        {
                                            Gstate = GameState.LoadOptions;
                                            Gtype = GameType.Options;
                                        }
                                        else
                                        {
                                            endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\offer.txt");
                                            ending = content.Load<Texture2D>("Content\\backgrounds\\offer");
                                            Gstate = GameState.GameOffer;
                                        }
                                        break;
                                    case 6:
                                        if (Guide.IsTrialMode)
                                        {
                                            try
                                            {
                                                exitTrial = true;
                                                Gstate = GameState.GameOffer;
                                            }
                                            catch (GamerPrivilegeException e)
                                            {
                                                Gstate = GameState.ErrorPage;
                                            }
                                            endingText = DoOpenFile(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation + "\\Content\\text\\offer.txt");
                                            ending = content.Load<Texture2D>("Content\\backgrounds\\offer");
                                        }
                                        else
                                            Gstate = GameState.Quit;
                                        break;
                                }
                                // The main menu is deleted after every A press; states that lead
                                // back here rebuild it.
                                DeleteMenu(ref myStartMenu);
                                gamers[veryFirst].Areleased = false;
                            }

                            // B or Back returns to the title with the idle timer on again under a
                            // 5-second limit.
                            if (sRB && gamers[veryFirst].Breleased)
                            {

                                PlaySound(ref exitMenu, "exit",ref SBank);
                                DeleteMenu(ref myStartMenu);
                                ending = content.Load<Texture2D>("Content\\graphics\\controller\\a_btn");
                                gamers[veryFirst].Areleased = false;
                                gamers[veryFirst].StartReleased = false;
                                firstSelected = false;
                                Gstate = GameState.StartScreen;
                                TimeOutLimit = 5000;
                                timeoutCount = 0;
                                timeOut = false;
                                timeOn = true;
                            }
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    break;
                #endregion StartMenu State
                // Error page: A opens the sign-in Guide and returns to the title, B returns
                // straight away.
                case GameState.ErrorPage:
                    PlayMusic(ref startscreenCue, "startscreen");
                    a = a && ARelease;
                    sRB = gamers[veryFirst].controller_state[(int)control.b] || gamers[veryFirst].controller_state[(int)control.back];
                    if (a && !Guide.IsVisible)
                    {
                        PlaySound(ref menu_Selection, "selected",ref SBank);
                        gamers[veryFirst].Areleased = false;
                        Guide.ShowSignIn(1, true);
                        Gstate = GameState.QuitToMain;
                    }
                    if (sRB && gamers[veryFirst].Breleased)
                    {

                        PlaySound(ref exitMenu, "exit",ref SBank);
                        PlayMusic(ref startscreenCue, "startscreen");
                        Gstate = GameState.QuitToMain;
                    }

                    break;
                case GameState.GameOffer:
                    PlayMusic(ref startscreenCue, "startscreen");
                    a = a && ARelease;
                    sRB = gamers[veryFirst].controller_state[(int)control.b] || gamers[veryFirst].controller_state[(int)control.back];
                    // After the Marketplace has been shown and the Guide has closed, trial is set
                    // and the title is reloaded.
                    if (!marketPlaceDone && !Guide.IsVisible)
                    {
                        trial = true;
                        marketPlaceDone = true;
                        PlayMusic(ref startscreenCue, "startscreen");
                        Gstate = GameState.QuitToMain;
                    }
                    else
                    {
                        // A opens the Marketplace for slot 0's pad unless the Guide is already up;
                        // an exception from that call leads to the error page.
                        if (a)
                        {
                            try
                            {
                                if(exitTrial)
                                    exitTrial = false;

                                PlaySound(ref menu_Selection, "selected",ref SBank);
                                gamers[veryFirst].Areleased = false;
                                if (!Guide.IsVisible)
                                {

                                    Guide.ShowMarketplace(gamers[0].player_num);
                                    marketPlaceDone = false;
                                }
                               
                            }
                            catch (Exception e)
                            {
                                Gstate = GameState.ErrorPage;
                            }
                        }

                        // B leaves the offer: to Quit when it came from the trial Quit item,
                        // otherwise to the title.
                        if (sRB && gamers[veryFirst].Breleased)
                        {
                         
                            PlaySound(ref exitMenu, "exit",ref SBank);
                            PlayMusic(ref startscreenCue, "startscreen");
                            if (exitTrial)
                                Gstate = GameState.Quit;
                            else
                                Gstate = GameState.QuitToMain;
                        }
                    }

                    break;
                case GameState.HowToPlay:
                    PlayMusic(ref startscreenCue, "startscreen");
                   
                    t1.Update(ref gameTime);
                    #region InEffectOptions
                    up = gamers[veryFirst].controller_state[(int)control.dup] || gamers[veryFirst].controller_state[(int)control.up];
                    down = gamers[veryFirst].controller_state[(int)control.ddown] || gamers[veryFirst].controller_state[(int)control.down];
                    sRB = gamers[veryFirst].controller_state[(int)control.b] || gamers[veryFirst].controller_state[(int)control.back];
                    // Manual scroll of 4 pixels per frame, clamped between three screen heights up
                    // (-2160) and view.Top (54).
                    if (up)
                        creditPos += 4.0f;
                    else if (down)
                        creditPos -= 4.0f;
                    if (creditPos < -(graphics.PreferredBackBufferHeight * 3))
                        creditPos = -(graphics.PreferredBackBufferHeight * 3);
                    else if (creditPos > view.Top)
                        creditPos = view.Top;
                    // B or Back returns to the start menu with a rebuilt main menu, stopping any
                    // test music first.
                    if (sRB)
                    {
                        PlaySound(ref exitMenu, "exit",ref SBank);
                        menuPosition = 0;
                        startMenuPosition = 0;
                        CreateMainMenu();
                        if (gmusic != null && gmusic.IsPlaying)
                            gmusic.Stop(AudioStopOptions.Immediate);                        
                        PlayMusic(ref startscreenCue, "startscreen");
                        gamers[veryFirst].Breleased = gamers[veryFirst].BackReleased = false;
                        Gstate = GameState.StartMenu;
                        timeOn = false;
                    }
                    #endregion    
                    break;
                #region Options
                // Builds the option rows once and moves on to Options. factorF = (int)(1280 / 3.2
                // / 8) = 50. Difficulty choices sit at 640 + (ik - 5) * 50 + 25, so 1 is at 465
                // and 8 at 815; each later row is gameFontSize * 30 = 48 pixels lower.
                case GameState.LoadOptions:
                    ending = content.Load<Texture2D>("Content\\backgrounds\\options");
                    listMenu myMenuItem = new listMenu();
                    menu_element el = new menu_element("Game Difficulty:",view.Left,view.Top,true);
                    myMenuItem.Add(el);

                    int factorF = (int)((graphics.PreferredBackBufferWidth/3.2f)/8.0f);
                    for(int ik = 1; ik<=8;ik++)
                    {
                        el = new menu_element(ik, graphics.PreferredBackBufferWidth / 2 + (ik - 5) * factorF + (factorF/2), view.Top, false);
                        myMenuItem.Add(el);
                    }
                    myOptionsMenu.Add(myMenuItem);
                    myMenuItem = new listMenu(); 
                    
                    menu_element el2 = new menu_element("Versus Timer:", view.Left, (int)(view.Top + gameFontSize*30.0f), true);
                    myMenuItem.Add(el2);

                    for (int ik = 1; ik <= 4; ik++)
                    {
                        // Timer choices 60, 120, 180 and 240 seconds, 100 pixels apart from 640 -
                        // 200 + 25 = 465.
                        el2 = new menu_element(ik*60, (int)(graphics.PreferredBackBufferWidth / 2 + (ik - 3) * factorF * 2.0f + (factorF / 2)), (int)(view.Top + gameFontSize * 30.0f), false);
                        myMenuItem.Add(el2);
                    }
                    myOptionsMenu.Add(myMenuItem); 
                    
                    myMenuItem = new listMenu();
                    menu_element el3 = new menu_element("Easy Moves Mode:", view.Left, (int)(view.Top + gameFontSize*60.0f), true);
                    myMenuItem.Add(el3);
                    for (int ik = 0; ik <= 1; ik++)
                    {
                        // OFF and ON at 465 and 565; their values 0 and 1 match EASY_MODE.
                        el3 = new menu_element(ik, (int)(graphics.PreferredBackBufferWidth / 2 + (ik - 2) * factorF * 2.0f + (factorF / 2)), (int)(view.Top + gameFontSize * 60.0f), false);
                        string g = "ON";
                        if (ik == 0) g = "OFF";
                        el3.SetText(g);
                        myMenuItem.Add(el3);
                    }
                    myOptionsMenu.Add(myMenuItem); 

                    myMenuItem = new listMenu();
                    menu_element el4 = new menu_element("BGM Test:", view.Left, (int)(view.Top + gameFontSize * 90.0f), true);
                    myMenuItem.Add(el4);

                    // Eleven BGM tracks numbered 1..11; the chosen number minus one is cast to the
                    // bg enum to name the cue.
                    for (int ik = 1; ik <= 11; ik++)
                    {
                        el4 = new menu_element(ik, graphics.PreferredBackBufferWidth / 2 + (ik - 5) * factorF + (factorF / 2), (int)(view.Top + gameFontSize * 90.0f), false);
                        myMenuItem.Add(el4);
                    }
                    myOptionsMenu.Add(myMenuItem); 

                    // The Super Mode row exists only when unlocked and is row 4.
                    if (sModeUnlocked)
                    {
                        myMenuItem = new listMenu();
                        menu_element el7 = new menu_element("Super Mode:", view.Left, (int)(view.Top + gameFontSize * 120.0f), true);
                        myMenuItem.Add(el7);
                        for (int ik = 0; ik <= 1; ik++)
                        {
                            el7 = new menu_element(ik, (int)(graphics.PreferredBackBufferWidth / 2 + (ik - 2) * factorF * 2.0f + (factorF / 2)), (int)(view.Top + gameFontSize * 120.0f), false);
                            string g = "ON";
                            if (ik == 0) g = "OFF";
                            el7.SetText(g);
                            myMenuItem.Add(el7);
                        }
                        myOptionsMenu.Add(myMenuItem); 
                    }
                    if (ArtworkUnlocked)
                    {
                        // The ArtWork row moves one row lower when the Super Mode row exists,
                        // becoming row 5 instead of 4.
                        float xt = 120.0f; if (sModeUnlocked) xt = 150.0f;
                        listMenu myMenuItem2 = new listMenu();
                        menu_element el8 = new menu_element("ArtWork:", view.Left, (int)(view.Top + gameFontSize * xt), true);
                        myMenuItem2.Add(el8);
                        menu_element el9 = new menu_element(0, (int)(graphics.PreferredBackBufferWidth / 2 + (-2) * factorF * 2.0f + (factorF / 2)), (int)(view.Top + gameFontSize * xt), false);
                        el9.SetText("View");
                        myMenuItem2.Add(el9);
                        myOptionsMenu.Add(myMenuItem2); 
                    }
                    // startMenuPosition starts at 1 as the chosen BGM track.
                    startMenuPosition = 1;
                    Gstate = GameState.Options;
                    break;
                case GameState.Options:    
                    {
                        try
                        {
                            a = gamers[veryFirst].controller_state[(int)control.a] && gamers[veryFirst].Areleased;
                            back = gamers[veryFirst].currentState.Buttons.B == ButtonState.Pressed && gamers[veryFirst].Breleased;
                            t1.Update(ref gameTime);
                            #region InEffectOptions
                            // Input paced by t1: up and down choose the row, clamped to the rows
                            // that exist; left and right change that row's value within difficulty
                            // 1..8, timer 60..240 in steps of 60, easy mode 0/1, BGM track 1..11
                            // and super on/off.
                            if (t1.TimerDone())
                            {
                                int preMenuPosition = menuPosition;
                                bool moveLeft = gamers[veryFirst].controller_state[(int)control.dleft] || gamers[veryFirst].controller_state[(int)control.left];
                                bool moveRight = gamers[veryFirst].controller_state[(int)control.dright] || gamers[veryFirst].controller_state[(int)control.right];
                                down = gamers[veryFirst].controller_state[(int)control.ddown] || gamers[veryFirst].controller_state[(int)control.down];
                                up = gamers[veryFirst].controller_state[(int)control.dup] || gamers[veryFirst].controller_state[(int)control.up];
                                if (up)
                                    menuPosition--;
                                else if (down)
                                    menuPosition++;
                                if (menuPosition < 0)
                                    menuPosition = 0;
                                else if (menuPosition > myOptionsMenu.Count - 1)
                                    menuPosition = myOptionsMenu.Count - 1;

                                switch (menuPosition)
                                {
                                    case 0:
                                        if (moveLeft)
                                        {
                                            GameDifficulty--;
                                            PlaySound(ref menu_Selection, "menu",ref SBank);
                                        }
                                        if (moveRight)
                                        {
                                            GameDifficulty++;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }
                                        if (GameDifficulty < 1)
                                            GameDifficulty = 1;
                                        else if (GameDifficulty > 8)
                                            GameDifficulty = 8;
                                        break;
                                    case 1:
                                        if (moveLeft)
                                        {
                                            userMatchTime-=60;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }
                                        if (moveRight)
                                        {
                                            userMatchTime+=60;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }
                                        if (userMatchTime < 60)
                                            userMatchTime = 60;
                                        else if (userMatchTime > 240)
                                            userMatchTime = 240;
                                        break;
                                    case 2:
                                        if (moveRight)
                                        {
                                            if(EASY_MODE == 0)
                                            EASY_MODE = 1;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }
                                        if (moveLeft)
                                        {
                                            if(EASY_MODE == 1)
                                            EASY_MODE = 0;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }
                                        if (EASY_MODE < 0)
                                            EASY_MODE = 0;
                                        else if (EASY_MODE > 1)
                                            EASY_MODE = 1;
                                        break;
                                    case 3:
                                        
                                        if (moveLeft)
                                        {
                                            startMenuPosition--;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }
                                        if (moveRight)
                                        {
                                            startMenuPosition++;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }
                                        if (startMenuPosition < 1)
                                            startMenuPosition = 1;
                                        else if (startMenuPosition > 11)
                                            startMenuPosition = 11;


                                        break;
                                    case 4:
                                        if (moveRight)
                                        {
                                            if (superModeON == false)
                                                superModeON = true;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }
                                        if (moveLeft)
                                        {
                                            if (superModeON == true)
                                                superModeON = false;
                                            PlaySound(ref menu_Selection, "menu", ref SBank);
                                        }


                                        break;
                                    case 5:
                                        
                                        break;
                                }
                                if(preMenuPosition != menuPosition)
                                    PlaySound(ref menu_Selection, "menu", ref SBank);

                                t1.StartTimer();
                            }
                            #endregion

                            #region DrawInfo
                            // Each row is told its current value, the super flag as 0 or 1; the
                            // artwork row is index 5 or 4 depending on whether the super row
                            // exists.
                            int superOn = 0;
                            if (superModeON)
                                superOn = 1;
                            myOptionsMenu[0].Update(ref gameTime, GameDifficulty);
                            myOptionsMenu[1].Update(ref gameTime, userMatchTime);
                            myOptionsMenu[2].Update(ref gameTime, EASY_MODE);
                            myOptionsMenu[3].Update(ref gameTime, startMenuPosition);
                            if(sModeUnlocked)
                                myOptionsMenu[4].Update(ref gameTime, superOn);
                            if(ArtworkUnlocked && sModeUnlocked)
                                myOptionsMenu[5].Update(ref gameTime, 0);
                            else if(ArtworkUnlocked)
                                myOptionsMenu[4].Update(ref gameTime, 0);
                            #endregion

                            #region SplitGoto
                            // A on the BGM row stops title and test music and plays the chosen
                            // stage track; A on the artwork row opens the collage viewer.
                            if((a && ARelease != false))
                            {
                                if (menuPosition == 3)
                                {
                                    if (startscreenCue.IsPlaying) startscreenCue.Stop(AudioStopOptions.Immediate);
                                    if (gmusic != null)
                                        if (gmusic.IsPlaying) gmusic.Stop(AudioStopOptions.Immediate);
                                    gmusic = m_SoundBank.GetCue(((bg)(startMenuPosition - 1)).ToString());
                                    PlayMusic(ref gmusic, ((bg)(startMenuPosition - 1)).ToString());
                                }
                                else if (ArtworkUnlocked && ((sModeUnlocked && menuPosition == 5) || (!sModeUnlocked && menuPosition == 4)))
                                {
                                    if (startscreenCue.IsPlaying) startscreenCue.Stop(AudioStopOptions.Immediate);
                                    PlaySound(ref menu_Selection, "selected", ref SBank);
                                    ending = content.Load<Texture2D>("Content\\backgrounds\\collage");
                                    Gstate = GameState.ArtWork;
                                }
                                gamers[veryFirst].Areleased = false;
                            }
                            else if (back)
                            {
                                //Turn Options into Data and Load It 
                                PlaySound(ref exitMenu, "exit",ref SBank);
                                // B saves the options into the progress file unless the Guide is
                                // up, rebuilds the main menu and returns to it.
                                menuPosition = 0;
                                startMenuPosition = 0;
                                DeleteMenu(ref myOptionsMenu);
                                CreateMainMenu();
                                if (gmusic != null && gmusic.IsPlaying)
                                    gmusic.Stop(AudioStopOptions.Immediate);                                
                                PlayMusic(ref startscreenCue, "startscreen");
                                gamers[veryFirst].Breleased = gamers[veryFirst].BackReleased = false;
                                if(!Guide.IsVisible)
                                SaveGameProgress();
                                Gstate = GameState.StartMenu;
                                timeOn = false;
                            }
                            #endregion
                        }
                        catch(Exception e)
                        {
                            throw e;
                        }
                    }
                    break;
                // Artwork viewer: any left or right press, paced by t1, increments
                // startMenuPosition and its parity picks one of two collages. ContentManager
                // caches by asset name, so loading the same name every frame returns the texture
                // already loaded.
                case GameState.ArtWork:
                    PlayMusic(ref startscreenCue, "ending");
                    t1.Update(ref gameTime);
                    back = gamers[veryFirst].currentState.Buttons.B == ButtonState.Pressed && gamers[veryFirst].Breleased;
                    if (t1.TimerDone())
                    {
                       bool moveLeft = gamers[veryFirst].controller_state[(int)control.dleft] || gamers[veryFirst].controller_state[(int)control.left];
                       bool moveRight = gamers[veryFirst].controller_state[(int)control.dright] || gamers[veryFirst].controller_state[(int)control.right];
                       if (moveLeft || moveRight)
                           startMenuPosition++;
                        t1.StartTimer();
                    }
                    if (startMenuPosition % 2 == 0)
                        ending = content.Load<Texture2D>("Content\\backgrounds\\collage2");
                    else
                        ending = content.Load<Texture2D>("Content\\backgrounds\\collage"); 
                    if (back)
                    {
                        // B returns to options; startMenuPosition goes back to 1 because there it
                        // is the BGM track.
                        startMenuPosition = 1;
                        PlaySound(ref exitMenu, "exit",ref SBank);
                        ending = content.Load<Texture2D>("Content\\backgrounds\\options");
                        if (startscreenCue.IsPlaying) startscreenCue.Stop(AudioStopOptions.Immediate);                        
                        PlayMusic(ref startscreenCue, "startscreen");
                        gamers[veryFirst].Breleased = gamers[veryFirst].BackReleased = false;
                        Gstate = GameState.Options;
                    }
                    break;
                #endregion
                #region NonGameplay
                // Back to selection: active fighters are destroyed and humans reactivated, the bot
                // and human lists emptied, the match menu, stage music and platforms cleared, and
                // the select screen rebuilt.
                case GameState.QuitToSelect:
                    foreach (player player in gamers)
                    {
                        if (player.active)
                        {
                            player.DestroyPlayer();
                            //reactivate player
                            if (!player.AI)
                                player.active = true;
                            
                            player.StartReleased = false;
                        }
                    }

                    Bots.Clear();
                    Humans.Clear();
                    DeleteMenu(ref myStartMenu);
                    StopMusic(ref gmusic, bg_name);
                    levelPlatforms.DestroyPlatforms();
                    s_screen.Dispose();
                    LoadSelectionScreens();
                    paused = false;
                    practice_AI_ON = true;

                    match_victory = false;
                    player1.StartReleased = false;
                    Gstate = GameState.SelectScreen;

                    break;
                // Full return to the title: scores and AI flags cleared, slot 0 the only active
                // player, roster progress and select boxes reset, title music restarted and the
                // idle timer running again with a 20-second limit.
                case GameState.QuitToMain:

                    LoadTitle();
                    foreach (player player in gamers)
                    {
                        if (player.active)
                        {
                            player.ResetScores();
                            player.DestroyPlayer();
                            player.AI = false;
                        }
                    }

                    Bots.Clear();
                    Humans.Clear();
                    levelPlatforms.DestroyPlatforms();
                    gamers[0].active = true;
                    num_playing = 1;
                    s_screen.Dispose();
                    for (int i = 0; i < player_selections.Length; i++)
                        player_selections[i] = i;
                    paused = false;
                    single_player_Defeated = true;
                    roster_Position = 0;
                    startMenuPosition = 0;
                    practice_AI_ON = true;
                    DeleteMenu(ref myStartMenu);
                    viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, 10), Vector3.Zero, Vector3.Up);
                    titleimage = content.Load<Texture2D>("Content\\graphics\\titlescreen");
                    ending = content.Load<Texture2D>("Content\\graphics\\controller\\a_btn");
                    highScoreName = gamerTAG;
                    if (gmusic != null)
                        StopMusic(ref gmusic, bg_name);
                    if (smusic != null)
                        StopMusic(ref smusic, "selmusic");
                    PlayMusic(ref startscreenCue, "startscreen");
                    timeOn = true;
                    timeOut = false;
                    TimeOutLimit = 20000;
                    timeoutCount = 0;
                    Gstate = GameState.StartScreen;

                    

                    match_victory = false;
                    gamers[veryFirst].StartReleased = false;
                    if(trial)
                        trial = false;
                    break;
                // Releases the platforms and the music audio objects, waits for both loader
                // threads, then exits.
                case GameState.Quit:
                    levelPlatforms.DestroyPlatforms();
                    logoCue.Dispose();
                    startscreenCue.Dispose();
                    m_AudioEngine.Dispose();
                    m_SoundBank.Dispose();
                    m_WaveBank.Dispose();

                    if (resourceThread != null)
                        resourceThread.Join();
                    if (characterThread != null)
                        characterThread.Join();
                    this.Exit();
                    break;
                #endregion
            }

            PrevGamePadState = currentPadState;

            
            // Fighter updates and the camera release happen only outside the super freeze, so
            // fighters hold still for its one second.
            if (stimer.TimerDone())
            {
                if (playCamera.look_at_object)
                    playCamera.LookAtSet(false);
                foreach (player player in gamers)
                    player.Update(ref Gstate, ref gameTime);
            }


            base.Update(gameTime);
        }

        /// <STATE LOGIC>
        /// Decides what to draw in the Update() to run here
        /// Method is based on the Current Gstate we are in which 
        /// decides what to do
        /// </summary>        
        /// <STATE LOGIC>
        /// </STATE LOGIC>
        protected override void Draw(GameTime gameTime)
        {
            // Draw follows the same state switch as Update; a state without a case here shows only
            // the black clear.
            graphics.GraphicsDevice.Clear(Color.Black);
            //Background
            switch (Gstate)
            {
                case GameState.LoadTextures:
                    if (!Guide.IsVisible)
                    {
                        TitleBatch.Begin();
                        // The text is centered on the width of a fixed sample string, so it does
                        // not shift as the percentage changes.
                        TitleBatch.DrawString(gamefont, "LOADING GAME, Please Be patient... " + ((dataPercent).ToString("#0.0")) + "%", new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2), Color.White, 0, new Vector2(gamefont.MeasureString("LOADING GAME, Please Be patient... 000").X / 2, 0), gameFontSize, SpriteEffects.None, 0.5f);
                        TitleBatch.End();
                    }
                    break;
                case GameState.Booting:
                    TitleBatch.Begin();
                    // Booting shows a welcome line for its first 5000 ms, then the disclaimer read
                    // in Initialize.
                    if (timeoutCount < 5000)
                        TitleBatch.DrawString(gamefont, "WELCOME TO DORROLIX ENTERTAINMENT", new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2), Color.White, 0, new Vector2(gamefont.MeasureString("WELCOME TO DORROLIX ENTERTAINMENT").X / 2, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    else
                        TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top), Color.White, 0, new Vector2(gamefont.MeasureString(endingText).X / 2, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    TitleBatch.End();
                    break;
                #region PreGame
                case GameState.PreGame:
                    // Stage image on a 3840x2160 quad moved to (1770, -300), drawn before the
                    // sprite pass; the foreground quad uses the same placement.
                    DrawTexture(ref quadEffect, ref quad, ref bgImage, totalview.Width, totalview.Height, totalview.Width / 2 - 150, -300, 0);
                  
                    PlaygroundBatch.Begin();
                    levelPlatforms.Draw(graphics.GraphicsDevice);
                    foreach (player p in gamers)
                        if (p.active)
                            p.Draw(PlaygroundBatch);

                    DrawTexture(ref quadEffect, ref quad, ref foreground, totalview.Width, totalview.Height, totalview.Width / 2 - 150, -300, 0);
                    PlaygroundBatch.End();
                     
                    string t = "READY!";
                    

                    // READY for the first 2000 ms of the countdown, then FIGHT.
                    if(matchTimer.GetTimeCount() > 2000 )
                     t = "FIGHT!";

                    ForegroundBatch.Begin();
                    ForegroundBatch.DrawString(gamefont,t, new Vector2(graphics.PreferredBackBufferWidth/2, view.Height / 2), Color.White, 0, new Vector2(gamefont.MeasureString(t).X/2, 0), 2, SpriteEffects.None, 0.5f);
                    ForegroundBatch.End();
                    break;
                #endregion
                #region Loading Prelude
                case GameState.Prelude:
                    TitleBatch.Begin();

                    // Story layout: a square picture 230 pixels wide (0.32 of 720) centered at the
                    // top of the safe area, with the text below it shifted left by half the width
                    // of the text before its first newline.
                    int rat = (int)(graphics.PreferredBackBufferHeight * 0.32), ratW = rat;

                    TitleBatch.Draw(titleimage, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                    TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - ratW / 2, view.Top, ratW, rat), Color.White);
                    int ratIndex = endingText.IndexOf('\n') - 2;
                    TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2-ratW/2 - gamefont.MeasureString(endingText.Substring(0, ratIndex)).X / 2, view.Top + rat), Color.White, 0, new Vector2(0, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    
                    DrawButton(TitleBatch, "Press", "  To Continue", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Bottom - gamefont.LineSpacing), A_Button, Color.SkyBlue, false);
                    TitleBatch.End();
                    break;
                #endregion Loading Prelude
                #region PlayGame
                case GameState.PlayGame:
                case GameState.PauseMenu:
                case GameState.Victory:
                    // Match view shared by play, pause and victory: stage, platforms, fighters,
                    // projectiles and foreground, then the bars in their own batch.
                    DrawTexture(ref quadEffect, ref quad, ref bgImage, totalview.Width, totalview.Height, totalview.Width / 2 - 150, -300, 0);

                    PlaygroundBatch.Begin();
                    levelPlatforms.Draw(graphics.GraphicsDevice);
                    foreach (player p in gamers)
                        if (p.active)
                            p.Draw(PlaygroundBatch);
                    foreach (player p in gamers)
                        if (p.active)
                            p.DrawProjectiles(PlaygroundBatch);

                    DrawTexture(ref quadEffect, ref quad, ref foreground, totalview.Width, totalview.Height, totalview.Width / 2 - 150, -300, 0);

                    // During the super freeze a red, partly transparent panel three screens tall
                    // slides with stimer's count, and the super fighter's portrait is drawn full
                    // height at the center, flipped when facing left.
                    if (!stimer.TimerDone())
                    {
                        Color temp = new Color(new Vector4(1.0f, 0.1f, 0.1f, 0.6f));
                       rat = graphics.PreferredBackBufferHeight; ratW = rat;
                       PlaygroundBatch.Draw(titleimage, new Rectangle(0, stimer.GetTimeCount() - graphics.PreferredBackBufferHeight*2, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight*3), temp);

                       SpriteEffects se = SpriteEffects.None;
                       if (gamers[playerSUPER_Index].facing_left)
                           se = SpriteEffects.FlipHorizontally;
                       // The character name without hyphens is parsed case-insensitively into the
                       // enum to index char_actions.
                       PlaygroundBatch.Draw(char_actions[(int)Enum.Parse(typeof(characters), gamers[playerSUPER_Index].character.Replace("-", ""), true)]
                           , new Rectangle(graphics.PreferredBackBufferWidth / 2 - ratW / 2,
                               graphics.PreferredBackBufferHeight / 2 - rat / 2, ratW, rat), null, gamers[playerSUPER_Index].tint, 0, Vector2.Zero, se, 0);
                    }
                    

                    PlaygroundBatch.End();

                    ForegroundBatch.Begin();
                    gamedisplay.Display(ForegroundBatch,view);
                    ForegroundBatch.End();
                    if (paused)
                    {
                        // Overlay panels use additive blending on the full-screen viewport.
                        graphics.GraphicsDevice.Viewport = normalCam;
                        TitleBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
                        if (showController)
                        {
                            // Controller page: a picture 576 tall and 767 wide (0.8 of 720 and a
                            // 4:3 width) over a tinted panel.
                            int size3 = (int)(graphics.PreferredBackBufferHeight * 0.8f), s3 = (int)(size3 * 1.3333333f);
                            Color c1 = new Color(new Vector4(0.5f, 0.5f, 0.8f, 0.9f));
                            rat = (int)(graphics.PreferredBackBufferHeight * 0.45);
                            ratW = rat;
                            TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(ratW*1.1f), (int)(graphics.PreferredBackBufferHeight / 2 - rat * 1.5f / 2), (int)(ratW*2.2f),(int)(rat*1.5f)), c1);
                            TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - s3 / 2, (int)(graphics.PreferredBackBufferHeight / 2 - size3 / 1.5f), s3, size3), Color.White);
                            DrawButton(TitleBatch, "Press   ", "To Exit", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferWidth / 2 - gamefont.LineSpacing * 4.0f), B_Button, Color.White, false);
                        }
                        else if(ShowMoves)
                        {
                            Color c1 = new Color(new Vector4(0.5f, 0.5f, 0.8f, 0.9f));
                            rat = (int)(graphics.PreferredBackBufferHeight * 0.45);
                            ratW = rat;
                            TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(ratW * 1.1f), (int)(graphics.PreferredBackBufferHeight / 2 - rat * 1.5f / 2), (int)(ratW * 2.2f), (int)(rat * 1.5f)), c1);
                            // Move list text at scale 1.5 with its origin moved by twice the safe
                            // area's left edge.
                            TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(graphics.PreferredBackBufferHeight / 2 - rat*1.5f/2)), Color.White, 0, new Vector2(view.Left * 2, 0), 1.5f, SpriteEffects.None, 0.5f);
                            DrawButton(TitleBatch, "Press   ", "To Exit", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferWidth / 2 - gamefont.LineSpacing * 4.0f), B_Button, Color.White, false);
                        }
                        else
                        {
                            // The confirmation adds Are You Sure? above the Yes/No items.
                            if (AskAgain)
                            {
                                Color askColor = new Color(new Vector4(0.36f, 0.709f, 0.8556f, 0.9f));
                                float c = (int)(graphics.PreferredBackBufferHeight * 0.05f);
                                float ts = (int)(c*4);
                                TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(ts*1.1f), (int)(graphics.PreferredBackBufferHeight / 2 - gamefont.LineSpacing*1.8), (int)(ts*2.2f), (int)(c*1.5f)), askColor);
                                TitleBatch.DrawString(gamefont, "Are You Sure?", new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2 - gamefont.LineSpacing * 2.0f), Color.Yellow, 0, new Vector2(gamefont.MeasureString("Are You Sure?").X / 2, 0), 2, SpriteEffects.None, 0.5f);
                            }
                            myStartMenu[0].Draw(gamefont, ref TitleBatch, gameFontSize, true);
                        }
                        TitleBatch.End();
                    }
                    
                    // Victory panel: the winner's portrait and name, then in Versus the stage
                    // score, total and best combo for all four slots in fixed-width columns, and
                    // in other modes only the winner's numbers.
                    if (Gstate == GameState.Victory)
                    {
                        Color sUnlock1 = new Color(new Vector4(0.91f, 0.5f, 0.2f, 0.8f));
                        int c = (int)(graphics.PreferredBackBufferHeight * 0.55), t2 = c;

                        TitleBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
                        TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(t2*1.1f), view.Top, (int)(t2*2.2f), (int)(c*1.5f)), sUnlock1);

                        TitleBatch.Draw(char_actions[(int)Enum.Parse(typeof(characters), gamers[(int)winner].character.Replace("-", ""), true)], new Rectangle(graphics.PreferredBackBufferWidth / 2 - t2 / 2, view.Top, t2, c), gamers[(int)winner].tint);
                        TitleBatch.DrawString(gamefont, gamers[(int)winner].character.ToUpper() + " IS THE WINNER", new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Height / 2 + view.Height/4)), Color.White, 0, new Vector2(gamefont.MeasureString(gamers[(int)winner].character.ToUpper() + " IS THE WINNER").X / 2, gamefont.LineSpacing), gameFontSize*1.3f, SpriteEffects.None, 0f);
                        if (Gtype == GameType.Versus)
                        {
                            TitleBatch.DrawString(gamefont, "          Player1     Player2     Player3     Player4", new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 1.8f))), Color.White, 0, new Vector2(gamefont.MeasureString("          Player1     Player2     Player3     Player4  ").X / 2, gamefont.LineSpacing), gameFontSize, SpriteEffects.None, 0f);
                            
                            t = "Score:   " +
                            gamers[0].score_now.ToString("0000000") + "   " +
                            gamers[1].score_now.ToString("0000000") + "   " +
                            gamers[2].score_now.ToString("0000000") + "   " +
                            gamers[3].score_now.ToString("0000000");
                            TitleBatch.DrawString(gamefont, t, new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 3.5f))), Color.White, 0, new Vector2(gamefont.MeasureString(t).X / 2, gamefont.LineSpacing), gameFontSize*1f, SpriteEffects.None, 0f);
                            t = "Total:   " +
                            gamers[0].score_total.ToString("0000000") + "   " +
                            gamers[1].score_total.ToString("0000000") + "   " +
                            gamers[2].score_total.ToString("0000000") + "   " +
                            gamers[3].score_total.ToString("0000000");
                            TitleBatch.DrawString(gamefont, t, new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 4.5f))), Color.White, 0, new Vector2(gamefont.MeasureString(t).X / 2, gamefont.LineSpacing), gameFontSize * 1f, SpriteEffects.None, 0f);
                            t =   "Combo:   " +
                            gamers[0].max_combo.ToString("0000") + "         " +
                            gamers[1].max_combo.ToString("0000") + "         " +
                            gamers[2].max_combo.ToString("0000") + "         " +
                            gamers[3].max_combo.ToString("0000") + "      ";
                            TitleBatch.DrawString(gamefont, t, new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 5.5f))), Color.White, 0, new Vector2(gamefont.MeasureString(t).X / 2, gamefont.LineSpacing), gameFontSize * 1f, SpriteEffects.None, 0f);
                            TitleBatch.DrawString(gamefont, "Player" + winner.ToString(), new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2 + gamefont.LineSpacing * 8.8f), Color.SkyBlue, 0, new Vector2(gamefont.MeasureString("Player" + winner.ToString() + "   ").X * 2, 0), gameFontSize, SpriteEffects.None, 0f);
                            DrawButton(TitleBatch, "Press", "  To Continue", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2 + gamefont.LineSpacing * 8.8f), A_Button, Color.White, false);
                        
                        }
                        else
                        {
                            
                            TitleBatch.DrawString(gamefont, "Stage Score: " + (gamers[(int)winner].score_now).ToString("0000000"), new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 2.2f))), Color.White, 0, new Vector2(gamefont.MeasureString("Stage Score: 0000000").X / 2, gamefont.LineSpacing), gameFontSize, SpriteEffects.None, 0f);
                            TitleBatch.DrawString(gamefont, "Total Score: " + gamers[(int)winner].score_total.ToString("0000000"), new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 3.5f))), Color.White, 0, new Vector2(gamefont.MeasureString("Total Score: 0000000").X / 2, gamefont.LineSpacing), gameFontSize, SpriteEffects.None, 0f);
                            TitleBatch.DrawString(gamefont, "Maximum Combo: " + gamers[(int)winner].max_combo.ToString("0000"), new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 4.5f))), Color.White, 0, new Vector2(gamefont.MeasureString("Stage Score: 0000000").X / 2, gamefont.LineSpacing), gameFontSize, SpriteEffects.None, 0f);
                            DrawButton(TitleBatch, "Press", "  To Continue", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2 + gamefont.LineSpacing * 8.8f), A_Button, Color.White, false);

                        }

                        TitleBatch.End();
                    }
                    break;
                #endregion
                #region CONTINUE
                case GameState.Continue:
                    TitleBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
                    myStartMenu[0].Draw(gamefont, ref TitleBatch, gameFontSize*1.5f, true);
                    TitleBatch.DrawString(gamefont, "Don't Give Up!", new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Top)), Color.White, 0, new Vector2(gamefont.MeasureString("Don't Give Up!").X / 2, 0), 4, SpriteEffects.None, 0.5f);
                    TitleBatch.DrawString(gamefont, "Continue?", new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Top + gamefont.LineSpacing * 2.8f)), Color.White, 0, new Vector2(gamefont.MeasureString("Continue?").X / 2, 0), 3, SpriteEffects.None, 0.5f);
                    // Seconds left, rounded down: with 3500 ms counted, (10000 - 3500) / 1000 = 6.
                    int seconds = 10000-matchTimer.GetTimeCount();
                    seconds /= 1000;
                    TitleBatch.DrawString(gamefont, seconds.ToString(), new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Top )), Color.White, 0, new Vector2(gamefont.MeasureString(seconds.ToString()).X / 2f,-gamefont.MeasureString(seconds.ToString()).Y/3f), 10, SpriteEffects.None, 0.5f);
                    TitleBatch.End();
                    break;
                #endregion
                #region Start Screen
                case GameState.Started:
                    try
                    {
                        // Logo quad the size of the safe area at the origin, seen through the
                        // viewMatrix the Started update slides.
                        DrawTexture(ref quadEffect, ref quad, ref logoimage, view.Width, view.Height, 0, 0, 0);
                        //draw lettering at bottom of the screen
                        TitleBatch.Begin();   
                        TitleBatch.DrawString(gamefont, "Dorrolix Entertainment 2008 - All rights reserved.", new Vector2(view.Left, view.Bottom), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, 0.5f);
                        TitleBatch.End();
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }

                    break;
                #endregion    
                #region Intro Screen
                case GameState.Intro:

                    TitleBatch.Begin();
                    Color c5 = new Color(new Vector4(0.3f, 0.8f, 0.8f, 0.3f));
                    rat = graphics.PreferredBackBufferHeight; ratW = rat;
                    // The intro background slides left over time: x = -1280 + 1280 / (timeoutCount
                    // / 1000). Entering near 5000 ms gives -1024, and at 40000 ms it is -1248.
                    TitleBatch.Draw(titleimage, new Rectangle(-graphics.PreferredBackBufferWidth + (int)(graphics.PreferredBackBufferWidth / (timeoutCount / 1000)), 0, (int)(graphics.PreferredBackBufferWidth*2.0f), graphics.PreferredBackBufferHeight), c5);
                    TitleBatch.DrawString(gamefont, endingText, new Vector2(view.Left, view.Top), Color.White, 0, new Vector2(0, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    TitleBatch.End();
                    break;
                #endregion   
                #region StartMenu
                case GameState.StartScreen:
                    Color storageColor = new Color(new Vector4(0.41f, 0.6f, 0.5f, 0.8f));
                    
                    try
                    {
                        TitleBatch.Begin();
                        // With the no-save warning up, the title picture is replaced by a panel
                        // with Continue and Sign In prompts.
                        if (askStorage)
                        {
                            rat = (int)(graphics.PreferredBackBufferHeight * 0.85f);
                            ratW = (int)(rat * 0.65f);
                            TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(ratW*1.1f), (int)(graphics.PreferredBackBufferHeight / 2 - rat / 2f), (int)(ratW*2.2f), rat), storageColor);
                            TitleBatch.DrawString(gamefont, "                                  ATTENTION\r\n\r\nYou will not be able to save your progress if you Continue", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top), Color.White, 0, new Vector2(gamefont.MeasureString("    block.  You may block all the attacks unleashed upon you,").X / 2, 0), gameFontSize, SpriteEffects.None, 0.5f);
                            DrawButton(TitleBatch, "Press", "  To Continue,", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2 - gamefont.MeasureString("Press  To Purchase").X, view.Bottom - gamefont.LineSpacing), A_Button, Color.SkyBlue, false);
                            DrawButton(TitleBatch, "Press", "To SignIn!", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2 + gamefont.MeasureString("Press     To Purchase").X, view.Bottom - gamefont.LineSpacing), B_Button, Color.SkyBlue, false);
                        }
                        else
                        {
                            DrawTitle(TitleBatch, titleimage);
                            DrawButton(TitleBatch, "Press", "  To Start", new Vector2(40, 40), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Bottom - gamefont.LineSpacing), A_Button, Color.Snow, true);
                        }

                        TitleBatch.End();
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }

                    break;
                #endregion   
                #region Bios
                case GameState.Bios:
                    TitleBatch.Begin();
                    rat = (int)(graphics.PreferredBackBufferHeight * 0.4);
                    ratW = rat;
                    // Bios picture 288 pixels square (0.4 of 720) left of center, with text
                    // starting just right of the safe area's middle.
                    TitleBatch.Draw(ending, new Rectangle((int)(graphics.PreferredBackBufferWidth / 2 - ratW * 1.5f + 50), view.Height / 2 - rat / 2, ratW, rat), Color.White);
                    ratIndex = endingText.IndexOf('\n') - 1;
                    TitleBatch.DrawString(gamefont, endingText, new Vector2(view.Width/2 + 20, view.Height / 2 - rat / 2), Color.White, 0, new Vector2(0, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    TitleBatch.End();
                    break;
                #endregion
                #region WALL OF FAME
                case GameState.TopScores:
                    TitleBatch.Begin();
                    rat = view.Height;  ratW = rat;
                    TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - ratW / 2, view.Height / 2 - rat / 2, ratW, rat), Color.Gray);
                    TitleBatch.DrawString(gamefont, "TOP SCORES", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top), Color.White, 0, new Vector2(gamefont.MeasureString("TOP SCORES").X / 2, 0), gameFontSize*2, SpriteEffects.None, 0.5f);
                    // Each row draws name, score and character as three strings at the same point,
                    // separated by their origin offsets; rows are 1.5 line spacings apart under a
                    // three-line header.
                    for (int i = 0; i < gameDatum.Count; i++)
                    {
                        string tstring = gameDatum[i].PlayerNames + "     " + gameDatum[i].PlayerScores.ToString("0000000") + "     " + gameDatum[i].PlayerCharacterUsed.ToUpper();
                        TitleBatch.DrawString(gamefont, gameDatum[i].PlayerNames, new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top + gamefont.LineSpacing * 3 + gamefont.LineSpacing * 1.5f * (i + 1)), Color.White, 0, new Vector2(gamefont.MeasureString("                            ").X, 0), gameFontSize * 1.5f, SpriteEffects.None, 0.5f);
                        TitleBatch.DrawString(gamefont, gameDatum[i].PlayerScores.ToString("0000000"), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top + gamefont.LineSpacing * 3 + gamefont.LineSpacing * 1.5f * (i + 1)), Color.White, 0, new Vector2(gamefont.MeasureString("0000000").X / 2, 0), gameFontSize * 1.5f, SpriteEffects.None, 0.5f);
                        TitleBatch.DrawString(gamefont, gameDatum[i].PlayerCharacterUsed.ToUpper(), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top + gamefont.LineSpacing * 3 + gamefont.LineSpacing * 1.5f * (i + 1)), Color.White, 0, new Vector2(-gamefont.MeasureString("             ").X, 0), gameFontSize * 1.5f, SpriteEffects.None, 0.5f);
                    }
                    TitleBatch.End();
                    break;
                #endregion
                #region MAIN MENU - DISPLAY TO GAMERS
                case GameState.StartMenu:
                  
                    TitleBatch.Begin();
                    DrawTitle(TitleBatch, titleimage);
                    // Main menu at 1.3 times the text scale; trial mode adds the X to Purchase
                    // prompt.
                    myStartMenu[0].Draw(gamefont, ref TitleBatch, gameFontSize*1.3f, true);

                    if (Guide.IsTrialMode)
                        DrawButton(TitleBatch, "Press", "  To Purchase!", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2 - (gamefont.MeasureString("Press     To Purchase!").X / 1.0f), view.Bottom - gamefont.LineSpacing), X_Button, Color.White, false);
                    TitleBatch.End();

                    break;
                #endregion
                #region Error Page
                case GameState.ErrorPage:
                    graphics.GraphicsDevice.Clear(new Color(new Vector4(0.4275f, 0.51f, 0.7843f, 1.0f)));

                    TitleBatch.Begin();
                    TitleBatch.Draw(ending, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                    TitleBatch.DrawString(gamefont, "You need to Be Signed In to LIVE to Be shown an Offer!!", new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2-gamefont.LineSpacing*2f), Color.White, 0, new Vector2(gamefont.MeasureString("You need to Be Signed In to LIVE to Be shown an Offer!!").X / 2, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    DrawButton(TitleBatch, "Press", " To Sign In,", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2 - gamefont.MeasureString("Press     To Purchase").X, view.Bottom - gamefont.LineSpacing), A_Button, Color.SkyBlue, false);
                    DrawButton(TitleBatch, "Press", "To Exit!", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2 + gamefont.MeasureString("Press     To Purchase").X, view.Bottom - gamefont.LineSpacing), B_Button, Color.SkyBlue, false);
                    TitleBatch.End();
                    break;
                #endregion
                #region Game Offer
                case GameState.GameOffer:
                   
                    Color gmOff = new Color(new Vector4(0.41f, 0.6f, 0.5f, 0.8f));
                    rat = (int)(graphics.PreferredBackBufferHeight *0.85f);
                    ratW = (int)(rat * 0.65f);
                    TitleBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
                    // Offer screen: full-screen art, a tinted panel, the offer text and purchase
                    // and exit prompts.
                    TitleBatch.Draw(ending, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                    TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(ratW * 1.1f), (int)(graphics.PreferredBackBufferHeight / 2 - rat / 2f), (int)(ratW * 2.2f), rat), gmOff);
                    TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top), Color.White, 0, new Vector2(gamefont.MeasureString("    block.  You may block all the attacks unleashed upon you,").X / 2, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    
                    DrawButton(TitleBatch, "Press", "  To Purchase,", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2 - gamefont.MeasureString("Press  To Purchase").X, view.Bottom - gamefont.LineSpacing), A_Button, Color.SkyBlue, false);
                    DrawButton(TitleBatch, "Press", "To Exit!", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2 + gamefont.MeasureString("Press     To Purchase").X, view.Bottom - gamefont.LineSpacing), B_Button, Color.SkyBlue, false);
                    TitleBatch.End();   
                    break;
                #endregion   
                #region How to Play
                case GameState.HowToPlay:
                    graphics.GraphicsDevice.Clear(new Color(new Vector4(0.4275f, 0.51f, 0.7843f, 1.0f)));

                    TitleBatch.Begin();
                    // Instructions move with creditPos below the top of the safe area, with a
                    // scroll icon at its right edge.
                    TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top + creditPos), Color.White, 0, new Vector2(gamefont.MeasureString("    block.  You may block all the attacks unleashed upon you,").X / 2, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    DrawButton(TitleBatch, "Press   ", "To Exit", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Bottom - gamefont.LineSpacing), B_Button, Color.SkyBlue, true);
                    DrawButton(TitleBatch, " ", " ", new Vector2(graphics.PreferredBackBufferHeight * 0.111111f, graphics.PreferredBackBufferHeight * 0.2222f), new Vector2(view.Right, graphics.PreferredBackBufferHeight / 2 - graphics.PreferredBackBufferHeight * 0.111111f), Scrolling, Color.SkyBlue, false);

                    TitleBatch.End();   
                    break;
                #endregion
                #region Options
                case GameState.Options:
                    graphics.GraphicsDevice.Clear(Color.Blue);
                    TitleBatch.Begin();
                    rat = graphics.PreferredBackBufferHeight;
                    ratW = graphics.PreferredBackBufferWidth;
                    TitleBatch.Draw(ending, new Rectangle(0, 0, ratW, rat), Color.White);
                    ratIndex = endingText.IndexOf('\n') - 1;
                    
                    // Option rows draw in order, the row at menuPosition highlighted.
                    for (int i = 0; i < myOptionsMenu.Count; i++)
                        myOptionsMenu[i].Draw(gamefont, ref TitleBatch, gameFontSize, menuPosition == i);
                    DrawButton(TitleBatch, "Press   ", "To Exit", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Bottom - gamefont.LineSpacing), B_Button, Color.White, false);
                    TitleBatch.End();   
                    break;
                case GameState.ArtWork:
                    TitleBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
                    TitleBatch.Draw(ending, new Rectangle(view.X, view.Y, view.Width, view.Height), Color.White);
                    // Scroll icon turned a quarter turn to show left and right paging.
                    DrawButton(TitleBatch, " ", " ", new Vector2(graphics.PreferredBackBufferHeight * 0.111111f, graphics.PreferredBackBufferHeight * 0.2222f), new Vector2((int)(graphics.PreferredBackBufferWidth / 2 + graphics.PreferredBackBufferHeight * 0.111111f * 1.5), (int)(view.Top - graphics.PreferredBackBufferHeight * 0.08f)), Scrolling, Color.SkyBlue, false, (float)Math.PI / 2.0f);
                    DrawButton(TitleBatch, "Press   ", "To Exit", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Bottom - gamefont.LineSpacing), B_Button, Color.SkyBlue, true);
                    TitleBatch.End(); 
                    
                    break;
                #endregion   
                #region Select Screen
                case GameState.SelectScreen:
                    TitleBatch.Begin();
                    // While an arcade or team run is under way the planet background is left out;
                    // otherwise it fills the screen.
                    if (((Gtype == GameType.Single || Gtype == GameType.TeamVS) && !single_player_Defeated))
                    { 
                        
                    }
                    else
                        DrawTitle(TitleBatch, this.selectscreenimage);
                    s_screen.Display(TitleBatch,view);
                    TitleBatch.End();
                    break;
                #endregion   
                #region Main Loader
                case GameState.Loading:
                    TitleBatch.Begin();
                    
                    // The stage number is roster_Position + 1; each playing slot's portrait is
                    // placed around the central versus graphic.
                    int roster_out = roster_Position + 1;
                     for (int i = 0; i < num_playing; i++)
                     {
                        int tempx = 0, tempy = 0, centery = 0;
                        
                         
                        SpriteEffects se = SpriteEffects.FlipHorizontally;

                        // With more than two players both rows move up by a quarter of the safe
                        // height, 153 pixels.
                        if (num_playing > 2)
                            centery = view.Height / 4;
                         
                        
                         
                         
                        // Even slots face right on the left side and odd slots face left on the
                        // right; slots 0 and 1 form the top row. With a 1088x612 safe area and two
                        // players, slot 0 is offset -408 and slot 1 +136 horizontally, both -153
                        // vertically.
                        if (i % 2 == 0)
                        {
                            se = SpriteEffects.None;
                            // With three players slot 2 moves to the middle, offset -136, under
                            // the other two.
                            if(num_playing == 3 && i == 2)
                                tempx = -(view.Width / 8);
                            else
                                tempx = -(view.Width / 4) - (view.Width / 8);
                            if (i == 0)
                                tempy = -(view.Height / 4)-centery;
                            else
                                tempy = (view.Height / 4)-centery;
                            
                        }
                        else
                        {
                            tempx = (view.Width / 4) - (view.Width / 8);
                            if (i == 1)
                                tempy = -(view.Height / 4)-centery;
                            else
                                tempy = (view.Height / 4)-centery;
                            
                        }
                         

                        TitleBatch.Draw(pausedimage, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (view.Width / 8), graphics.PreferredBackBufferHeight / 2 - (view.Height/4), (view.Width / 4), (view.Width / 4)), Color.White);
                         
                        TitleBatch.Draw(char_actions[(int)Enum.Parse(typeof(characters), gamers[i].character.Replace("-", ""), true)], new Rectangle(graphics.PreferredBackBufferWidth / 2 + tempx, graphics.PreferredBackBufferHeight / 2 + tempy, (view.Width / 4), (view.Width / 4)), null, gamers[i].tint, 0, Vector2.Zero, se, 0);
                    }
                    
                    TitleBatch.DrawString(gamefont, "STAGE " + roster_out.ToString(), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top), Color.White, 0, new Vector2(gamefont.MeasureString("STAGE " + roster_out.ToString()).X / 2, 0), 2, SpriteEffects.None, 0.5f);
                     // The waiting text changes once the character thread has finished.
                     if(!charactersLoaded)
                         TitleBatch.DrawString(gamefont, "Still Loading Main Game Assets...", new Vector2(graphics.PreferredBackBufferWidth/2, view.Bottom), Color.White, 0, new Vector2(gamefont.MeasureString("Still Loading Main Game Assets...").X/2, gamefont.LineSpacing), gameFontSize, SpriteEffects.None, 0.5f);
                     else
                         TitleBatch.DrawString(gamefont, "Loading...", new Vector2(graphics.PreferredBackBufferWidth/2, view.Bottom), Color.White, 0, new Vector2(gamefont.MeasureString("Loading...").X/2, gamefont.LineSpacing), gameFontSize, SpriteEffects.None, 0.5f);

                    TitleBatch.End();
                    break;
                #endregion   
                #region ENDING
                case GameState.Ending:
                    //DO CONGRATS SESSION
                    TitleBatch.Begin();
                    rat = (int)(graphics.PreferredBackBufferHeight * 0.45);
                    ratW = (int)(rat * 1.3333333f);
                    TitleBatch.Draw(titleimage, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                    TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - ratW / 2, view.Top, ratW, rat), Color.White);
                    ratIndex = endingText.IndexOf('\n') - 1;
                    // Ending layout: a 4:3 picture 324 tall at the top of the safe area, text
                    // below it shifted by the width of its first line minus four line spacings.
                    TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2 - ratW / 2 - (gamefont.MeasureString(endingText.Substring(0, ratIndex)).X / 2 - gamefont.LineSpacing*4), view.Top + rat), Color.White, 0, new Vector2(0, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    DrawButton(TitleBatch, "Press", "  To Continue", new Vector2(35, 35), new Vector2(graphics.PreferredBackBufferWidth / 2 , view.Bottom - gamefont.LineSpacing), A_Button, Color.SkyBlue, false);
                    TitleBatch.End();
                    break;
                case GameState.Credits:
                    TitleBatch.Begin();
                    ratIndex = endingText.IndexOf('\n') - 2;
                    // Credits are placed from the width of a fixed credit line plus three line
                    // spacings and rise with creditPos.
                    TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2f - (gamefont.MeasureString("Original Concept - Alex T. Morgan").X / 2f + gamefont.LineSpacing * 3), creditPos), Color.White, 0, new Vector2(0, 0), gameFontSize, SpriteEffects.None, 0.5f);
                    TitleBatch.End();
                    break;
                #endregion
                #region RP - PROMPT USER - EXIT or RETURN TO MAIN API CALL
                case GameState.QuitToMain:
                    // Thank-you panel when trial was set and the title no longer runs as a trial.
                    if (trial && !Guide.IsTrialMode)
                    {
                        Color gmOff2 = new Color(new Vector4(0.41f, 0.6f, 0.5f, 0.8f));
                        
                        rat = (int)(graphics.PreferredBackBufferHeight * 0.25f);
                        ratW = (int)(rat*2.0f);
                        TitleBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
                        TitleBatch.Draw(ending, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                        TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(ratW*1.1f), (int)(graphics.PreferredBackBufferHeight / 2 - rat / 2f), (int)(ratW*2.2f), rat), gmOff2);
                        TitleBatch.DrawString(gamefont, "THANK YOU FOR BUYING BATTLE-X", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2), Color.White, 0, new Vector2(gamefont.MeasureString("THANK YOU FOR BUYING BATTLE-X").X/2, 0), 2, SpriteEffects.None, 0.5f);
                        TitleBatch.DrawString(gamefont, "Loading Purchased Product...", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + gamefont.LineSpacing * 2), Color.White, 0, new Vector2(gamefont.MeasureString("Loading Purchased Product...").X / 2, 0), 2, SpriteEffects.None, 0.5f);
                            TitleBatch.End();
                    }
                    break;
                #endregion
                case GameState.Quit:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    break;
            }


            #region XNA FRAMEWORKS 
            base.Draw(gameTime);
            #endregion
        }
        #region DRAW TEMPLATES
        /// <summary>
        /// This is a quick way to make a nice looking button who has a bounding box around it.
        /// </summary>
        /// <param name="batch">the spritebatch you are using for the main draw command</param>
        /// <param name="text">Button_Text</param>
        /// <param name="text2">Button_Description</param>
        /// <param name="size">your need to declare the square box you are using for your controller sprite</param>
        /// <param name="pos">} The location you wish to place your new button</param>        
        /// <param name="button">the controller button at collected size</param>
        /// <param name="btn_color">color you wish the controller button - works better when using neutral colors</param>
        /// <param name="bg">whether to create a background or not</param>
        public static void DrawButton(SpriteBatch batch, string text, string text2, Vector2 size, Vector2 pos, Texture2D button, Color btn_color, bool bg = false)
        {
            // Text scale depends only on size.X: gameFontSize * size2 equals size.X / 19.23077, so
            // a 35-pixel icon gives a text scale of about 1.82 at any screen width.
            float size2 = size.X / gameFontSize / 19.23077f;
            if (bg)
            {
                Color c = new Color(new Vector4(0.7f, 0.7f, 0.9f, 0.8f));
                // Optional panel ten icon widths wide, centered on pos and a quarter icon height
                // below it.
                batch.Draw(backdrop, new Rectangle((int)(pos.X - size.X*10/2), (int)(pos.Y+size.Y/4), (int)(size.X*10.0f), (int)size.Y), c); 
            }
            // The icon is placed where the first word ends inside the combined string, so it lands
            // between the two words, which callers pad with extra spaces.
            if(button != null)
                batch.Draw(button, new Rectangle((int)(pos.X - gamefont.MeasureString(text+"  "+text2).X / 2 + gamefont.MeasureString(text).X - (int)(size.X / 2)), (int)(pos.Y + size.Y/4 - gameFontSize * size2), (int)size.X, (int)size.Y), Color.White);
            batch.DrawString(gamefont, text + "     " + text2, new Vector2(pos.X, pos.Y), btn_color, 0, new Vector2(gamefont.MeasureString(text + "     " + text2).X / 2, 0), gameFontSize * size2, SpriteEffects.None, 0.5f);

        }
        /// <summary>
        /// This function draws a button with a possible angle its draw is based on.
        /// </summary>
        /// <param name="batch">the spritebatch you are using for the main draw command</param>
        /// <param name="text">Button_Text</param>
        /// <param name="text2">Button_Description</param>
        /// <param name="size">your need to declare the square box you are using for your controller sprite</param>
        /// <param name="pos">} The location you wish to place your new button</param>        
        /// <param name="button">the controller button at collected size</param>
        /// <param name="btn_color">color you wish the controller button - works better when using neutral colors</param>
        /// <param name="bg">whether to create a background or not</param>
        /// <param name="rot">The Angle in Radians you want to interpret this graphic</param>
        public static void DrawButton(SpriteBatch batch, string text, string text2, Vector2 size, Vector2 pos, Texture2D button, Color btn_color, bool bg, float rot)
        {
            // Same layout as above, with the icon rotated by rot around its top-left corner.
            float size2 = size.X / gameFontSize / 19.23077f;
            if (bg)
            {
                Color c = new Color(new Vector4(0.7f, 0.7f, 0.9f, 0.8f));                
                batch.Draw(backdrop, new Rectangle((int)(pos.X - size.X * 10 / 2), (int)(pos.Y + size.Y / 4), (int)(size.X * 10.0f), (int)size.Y), c);
            }
            if (button != null)
                batch.Draw(button, new Rectangle((int)(pos.X - gamefont.MeasureString(text + "  " + text2).X / 2 + gamefont.MeasureString(text).X - (int)(size.X / 2)), (int)(pos.Y + size.Y / 4 - gameFontSize * size2), (int)size.X, (int)size.Y)
                   , null, Color.White, rot, Vector2.Zero, SpriteEffects.None, 0.5f);
            batch.DrawString(gamefont, text + "     " + text2, new Vector2(pos.X , pos.Y ), btn_color, 0, new Vector2(gamefont.MeasureString(text + "     " + text2).X / 2, 0), gameFontSize * size2, SpriteEffects.None, 0.5f);
        }
        /// <summary>
        /// This is simply placed here to expedite the removal and creation of objects - keeps main tree cleaner.
        /// </summary>
        protected void LoadStartScreens()
        {
            // Title art, the pause image and the select-screen assets in one call.
            gameinfo = content.Load<Texture2D>("Content\\graphics\\gameinfo");
            logoimage = content.Load<Texture2D>("Content\\graphics\\Logo");
            titleimage = content.Load<Texture2D>("Content\\graphics\\titlescreen");
            LoadPausedImage();
            LoadSelectScreens_Beginning();
        }
        /// <summary>
        /// Creates an AnimatedSelector based on how many participate and places them at the right displayable area
        /// </summary>
        protected void LoadSelectionScreens()
        {

            // Recreates the select boxes for all four slots inside the safe area.
            s_screen.CreateDisplayArea(ref gamers, gamers.Length, view);
        }
        /// <summary>
        /// Loads in all the images for the character select screen
        /// </summary>
        protected void LoadSelectScreens_Beginning()
        {
            // Backdrop and controller icons are loaded here because every screen after boot draws
            // prompts with them.
            backdrop = content.Load<Texture2D>("Content\\graphics\\gradient_bd");
            this.selectscreenimage = content.Load<Texture2D>("Content\\backgrounds\\planet");
            A_Button = content.Load<Texture2D>("Content\\graphics\\controller\\a_btn");
            B_Button = content.Load<Texture2D>("Content\\graphics\\controller\\b_btn");
            X_Button = content.Load<Texture2D>("Content\\graphics\\controller\\x_btn");
            Scrolling = content.Load<Texture2D>("Content\\graphics\\controller\\scroll");
            // The boss unlock checks cleared slots 0..9; the select screen is then loaded and laid
            // out.
            if (gameBeatList.cleared[0] && gameBeatList.cleared[1] && gameBeatList.cleared[2] && gameBeatList.cleared[3] && gameBeatList.cleared[4] && gameBeatList.cleared[5]
                && gameBeatList.cleared[6] && gameBeatList.cleared[7] && gameBeatList.cleared[8] && gameBeatList.cleared[9])
                BossUnlocked = true;
                s_screen.Load(ref content, false);
                s_screen.CreateDisplayArea(ref gamers, gamers.Length,view);
        }
        /// <summary>
        /// Disposes the planet background texture directly.
        /// </summary>
        protected void UnloadSelectionScreen()
        {
            selectscreenimage.Dispose();
        }
        /// <summary>
        /// Unloads the title images
        /// </summary>
        protected void UnloadTitle()
        {
            gameinfo.Dispose();
            selectscreenimage.Dispose();
            logoimage.Dispose();
            titleimage.Dispose();
        }

        protected void LoadPausedImage()
        {
            pausedimage = content.Load<Texture2D>("Content\\graphics\\paused");
        }

        protected void UnloadPausedImage()
        {
            pausedimage.Dispose();
        }

        /// <summary>
        /// Loads title art and then the select-screen assets; called during resource loading and on
        /// every return to the title.
        /// </summary>
        protected void LoadTitle()
        {
            gameinfo = content.Load<Texture2D>("Content\\graphics\\gameinfo");
            logoimage = content.Load<Texture2D>("Content\\graphics\\Logo");
            titleimage = content.Load<Texture2D>("Content\\graphics\\titlescreen");
            LoadSelectScreens_Beginning();
        }

        protected void LoadForeground()
        {
            // Foreground from one fixed stage file.
            foreground = content.Load<Texture2D>(background_path + "bgm3f");
        }
        /// <summary>
        /// Used to Load the Background images and switch based on --current_bg--
        /// </summary>
        protected void LoadBackground()
        {
            // Every stage starts from default gravity, friction, speed and platform values and its
            // case overrides some; the default case uses the lava art with four platforms. Assets
            // resolve to backgrounds\name\name and name_fore, and the stage cue has the same name.
            GRAVITY = NORMAL_GRAVITY;
            FRICTION = 2.0f;
            current_Object_speed = 1.6667f;
            platformNumber = 6;
            platformSeed = view.Width / 2.50f;
            platformOffset = 500.0f;
            switch (current_bg)
            {
                case (int)bg.mars:
                   
                    bg_name = "mars";
                    platformNumber = 7;
                    platformSeed = view.Width * 0.79105f;
                    platformOffset = 206+5;
                    break;
                case (int)bg.stars:                   
                    bg_name = "stars";
                    platformNumber = 5;
                    platformSeed = view.Width / 2.50f;
                    platformOffset = 400.0f;
                    // Low-gravity stage: 0.8 against the normal 1.9.
                    GRAVITY = 0.8f;
                    break;
                case (int)bg.sewers:
                    bg_name = "sewers";
                    platformNumber = 8;
                    platformSeed = view.Width * 0.70566f;
                    platformOffset = 215;
                    break;
                case (int)bg.water:
                    bg_name = "water";
                    platformNumber = 7;
                    platformSeed = graphics.PreferredBackBufferWidth * 1.3255f;
                    platformOffset = screenheight * 1.01426f;
                    // Water example: seed 1280 * 1.3255 = 1696.64 and offset 720 * 1.01426 =
                    // 730.27, passed to CreatePlatforms as 1696 and 730.
                    current_Object_speed = 11.66667f;
                    break;
                case (int)bg.metal:                  
                    bg_name = "metal";
                    platformNumber = 7;
                    platformSeed = view.Width * 0.77344f;
                    platformOffset = 216+5;
                    break;
                case (int)bg.funky:
                    bg_name = "funky";
                    platformNumber = 10;
                    platformSeed = view.Width * 0.41f;
                    platformOffset = 418;
                    break;
                case (int)bg.ice:
                    bg_name = "ice";
                    platformNumber = 10;
                    platformSeed = graphics.PreferredBackBufferWidth * 1.3255f;
                    platformOffset = screenheight * 0.174f;
                    // Ice is slippery: friction 0.02 against the usual 2.0.
                    FRICTION = 0.02f;
                    break;
                case (int)bg.caves:
                    bg_name = "caves";
                    platformNumber = 8;
                    platformSeed = view.Width * 0.70566f;
                    platformOffset = 205+4;
                    break;
                case (int)bg.lava:
                    bg_name = "lava";
                    platformNumber = 8;
                    platformSeed = view.Width * 0.785169f;
                    platformOffset = 217+5;
                    break;
                case (int)bg.jungle:
                    bg_name = "jungle";
                    platformNumber = 10;
                    platformSeed = view.Width * 0.77566f;
                    platformOffset = 217;
                    break;
                case (int)bg.stickw:
                    bg_name = "stickw";
                    platformNumber = 8;
                    platformSeed = view.Width * 0.79105f;
                    platformOffset = 222;
                    break;
                 
                default:
                    bg_name = "lava";
                    platformNumber = 4;
                    platformSeed = view.Width * 0.674f;
                    platformOffset = 450.0f;
                    break;
            }
            bgImage = content.Load<Texture2D>(background_path + bg_name + "\\"+bg_name);
            foreground = content.Load<Texture2D>(background_path + bg_name + "\\"+bg_name+"_fore"); 
            // gmusic becomes the stage cue; PreGame and PlayGame start it through PlayMusic.
            gmusic = m_SoundBank.GetCue(bg_name);
        }

        /** Expedites the drawing of a quad */
        protected void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h)
        {
            // Two-size form: the quad is always centered at (w / 2 - 150, -300); each effect pass
            // draws the quad's four vertices as two triangles.
            quad.SetSize(w, h);
            qE.Texture = image;
            qE.World = Matrix.CreateTranslation((w) / 2-150, -300, 0);
            qE.View = viewMatrix;

            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {

                pass.Apply();

                graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList, quad.Vertices, 0, 4, quad.Indexes, 0, 2);


            }
        }
        /** Expedites the drawing of a quad */
        protected void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, int x, int y, double z)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            // Translation from the caller's x and y with z 0.
            qE.World = Matrix.CreateTranslation(x, y, 0);
            qE.View = viewMatrix;

            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {

                pass.Apply();

                graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList, quad.Vertices, 0, 4, quad.Indexes, 0, 2);


            }
        }


        protected void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, int x,
                                     int y, double z, float alpha)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            // Alpha applies to this draw only and is put back to 1 afterward so later quads draw
            // opaque.
            qE.Alpha = alpha;
            qE.World = Matrix.CreateTranslation(x, y, 0);
            qE.View = viewMatrix;

            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {

                pass.Apply();

                graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList, quad.Vertices, 0, 4, quad.Indexes, 0, 2);


            }
            qE.Alpha = 1.0f;
        }
        /** Draws foreground */
        protected void DrawForeground(SpriteBatch fore)
        {
            // Full-screen helpers draw at screenwidth by screenheight, 1280x720.
            Rectangle r = new Rectangle(0, 0, screenwidth, screenheight);
            fore.Draw(foreground, r, Color.White);
        }

        protected void DrawForeground(SpriteBatch fore, Rectangle pos)
        {
            fore.Draw(foreground, pos, Color.White);
        }
        /** Checks for titles/menus/endings/back */
        protected void DrawTitle(SpriteBatch title, Texture2D image)
        {
            Rectangle r = new Rectangle(0, 0, screenwidth, screenheight);
            title.Draw(image, r, Color.White);
        }

        protected void DrawTitle(SpriteBatch title, Texture2D image, Rectangle pos)
        {
            title.Draw(image, pos, Color.White);
        }

        protected void DrawBackground(SpriteBatch back, Rectangle bg_pos)
        {
            back.Draw(bgImage, bg_pos, Color.White);
        }
        protected void DrawBackground(SpriteBatch back)
        {
            Rectangle r = new Rectangle(0, 0, screenwidth, screenheight);
            back.Draw(bgImage, r, Color.White);
        }

        protected Rectangle SetTotalArea(Rectangle v)
        {
              // World rectangle starting at left_xbound, top_ybound with twice the given size; for
              // 1088x612 it is (0, -1500, 2176, 1224).
              return new Rectangle((int)left_xbound,(int)top_ybound,v.Width*2,v.Height*2);
        }
        #endregion DRAW TEMPLATES
    }
}
