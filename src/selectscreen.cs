/*
 * Runs a character-and-stage selection screen for up to four local players and turns the result
 * into created players and a next game state. Load fills a twelve-cell character grid with names,
 * face textures and name cues, plus eleven background previews, and substitutes locked entries in
 * trial mode. Load must run before CreateDisplayArea, which positions the existing grid cells and
 * each player's portrait slot inside a rectangle and builds the selector array. Update then takes
 * each player through moving a cursor over the grid, picking a tint and confirming ready. After
 * that, the first player to ready picks a background, and the players are created, with AI
 * opponents added for a lone player. Display draws whichever stage the shared flags describe,
 * reading the same selector, scale and selectBackground state that Update changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace WindowsGame1 
{
    public class selectscreen
    {
        /// <summary>
        /// Horizontal spacing passed to CreatePlayer: player i is spawned at x = 100 * i.
        /// </summary>
        private const int edge_d = 100;
        /// <summary>
        /// Background count; valid sel_bg values are 0 to 10, and they wrap at both ends while
        /// browsing.
        /// </summary>
        private const int MAX_BGS = 11;
        /// <summary>
        /// Grid cell count, laid out as six rows of two; outside trial mode cell 11 is the random
        /// pick and cell 10 holds the unlockable boss.
        /// </summary>
        private const int MAX_SELECTABLE = 12;
        /// <summary>
        /// Fraction of the layout rectangle's width used as the side of one grid cell, e.g. 1280 *
        /// 0.09 = 115.2, truncated to 115 pixels.
        /// </summary>
        private const float SELECT_SIZE = 0.09f;
        /// <summary>
        /// Length of colorSelection; selColor is clamped to 0..7.
        /// </summary>
        private const int MAX_SEL_COLOR = 8;
        /// <summary>
        /// Taken from Game1.gamefont in Load; being static, every instance draws with the same
        /// font.
        /// </summary>
        private static SpriteFont gamefont;
        /// <summary>
        /// This screen's own XACT engine and banks; the character name cues come from m_SoundBank,
        /// while the menu, exit and selected sounds go through Game1.SBank.
        /// </summary>
        public AudioEngine m_AudioEngine;
        public WaveBank m_WaveBank;
        public SoundBank m_SoundBank;
        Texture2D box;
        Texture2D selected;
        /// <summary>
        /// Sprite sheet read in 400×100 source cells; Display picks cells by fixed offsets for
        /// titles, prompts and per-player labels.
        /// </summary>
        Texture2D SelectLabels;
        /// <summary>
        /// Preview textures indexed by sel_bg; in trial mode slots 2 to 10 share the locked texture
        /// with Name set to "locked", which the background confirm checks.
        /// </summary>
        Texture2D[] backgrounds;
        /// <summary>
        /// Tint choices with White at index 0; selColor indexes this array both for drawing
        /// portraits and for CreatePlayer.
        /// </summary>
        Color[] colorSelection;
        
        /// <summary>
        /// t1 gates input: controls are read only on frames where it has elapsed, and it is
        /// restarted at the end of Update; blinking drives toggle().
        /// </summary>
        public gtimer t1, blinking, stimer;
        /// <summary>
        /// Copy of the mode last passed to Update, read by Display to decide what to draw.
        /// </summary>
        private GameType gtype;
        /// <summary>
        /// Cell side in pixels; replaced in CreateDisplayArea, where scaleY is set equal to scaleX.
        /// </summary>
        private int scaleX = 350;
        private int scaleY = 350;
        /// <summary>
        /// One grid cell: face texture, screen position set by CreateDisplayArea, and character
        /// name. The name also serves as the cue name and is passed to CreatePlayer. The last field
        /// is the cue played on selection.
        /// </summary>
        public struct selectBlocks
        {
            public Texture2D face;
            public Vector2 pos;
            public string name;
            public Cue name_sound;
        }
        /// <summary>
        /// Per-player selection state, advancing from active to selected (character fixed) to
        /// colorSelected (ready).
        /// </summary>
        public struct active_player
        {
            public string name;
            public Vector2 pos;
            public bool active ;
            public bool selected;
            public bool colorSelected;
            public Color pcolor;
            /// <summary>
            /// Index into colorSelection.
            /// </summary>
            public int selColor;
            /// <summary>
            /// Grid index under this player's cursor; after a pick it is the chosen character's
            /// cell.
            /// </summary>
            public int hblock;
        }
        /// <summary>
        /// One entry per player slot, length p_number, built in CreateDisplayArea.
        /// </summary>
        public active_player[] selector;
        public selectBlocks[] selectgrid;
        public int p_number = 0;
        /// <summary>
        /// Count of joined players; compared against players_Ready to detect that all have readied.
        /// </summary>
        private int number_Playing =1;
        /// <summary>
        /// Number of players who have confirmed a color.
        /// </summary>
        private int players_Ready = 0;
        /// <summary>
        /// Index of the first player to confirm a color; only that player browses and confirms the
        /// background.
        /// </summary>
        private int first_Ready = 0;
        private bool blink = false;
        /// <summary>
        /// Set once every joined player is ready; switches both Update and Display from the
        /// character grid to background choice.
        /// </summary>
        private bool selectBackground = false;
        /// <summary>
        /// Set when a background is fixed; Update then creates players and ends the screen. Only
        /// Dispose clears it.
        /// </summary>
        private bool bg_selected = false;
        public struct bgmEntry
        {
            public Texture2D Tex;
            public string name;
            public bool alreadySelected;
        }

        List<bgmEntry> myBgms = new List<bgmEntry>();
        /// <summary>
        /// Background index under the cursor, 0 to MAX_BGS - 1.
        /// </summary>
        private int sel_bg = 0;
        public selectscreen()
        {
        }

        /// <summary>
        /// Resets counters and stage flags so the instance can be reused; textures, cues and the
        /// grid are kept, and selector is rebuilt by the next CreateDisplayArea. number_Playing
        /// becomes 0 here, while a new instance starts it at 1.
        /// </summary>
        public void Dispose()
        {
            p_number = 0;
            number_Playing = 0;
            players_Ready = 0;
            first_Ready = 0;
            blink = false;
            selectBackground = false;
            bg_selected = false;
            sel_bg = 0;
        }

        /// <summary>
        /// Stops the cue held in the caller's variable if it is playing, then replaces it with a
        /// fresh cue from the bank and plays it. The ref lets the caller's field keep the new cue
        /// so a later call can stop it; a fresh cue is fetched because an XACT Cue plays only once.
        /// </summary>
        public void PlaySound(ref Cue cue, string sound, ref SoundBank sbank)
        {
            if (cue.IsPlaying)
                cue.Stop(AudioStopOptions.Immediate);
            cue = sbank.GetCue(sound);
            cue.Play();
        }
        /// <summary>
        /// Flips blink; Update calls it each time the blinking timer elapses, making the labels
        /// drawn under blink flash.
        /// </summary>
        public void toggle()
        {
            if (blink) blink = false;
            else blink = true;
        }
        /// <summary>
        /// With fast_load set, face and preview textures are skipped, while names and cues are
        /// still set for the named characters; the locked and random cells are filled only on a
        /// full load, apart from the boss rename of cell 10.
        /// </summary>
        public void Load(ref ContentManager Content, bool fast_load)
        {
            t1 = new gtimer(200);
            stimer = new gtimer(30000);
            blinking = new gtimer(400);
            m_AudioEngine = new AudioEngine(@"Content\sounds\selectscreen\selection.xgs");
            m_WaveBank = new WaveBank(m_AudioEngine, @"Content\sounds\selectscreen\Wave Bank.xwb");
            m_SoundBank = new SoundBank(m_AudioEngine, @"Content\sounds\selectscreen\Sound Bank.xsb");
            box = Content.Load<Texture2D>(@"Content\graphics\display\box");
            selected = Content.Load<Texture2D>(@"Content\graphics\display\selected");
            SelectLabels = Content.Load<Texture2D>(@"Content\graphics\menus\select");
            gamefont = Game1.gamefont;

            backgrounds = new Texture2D[MAX_BGS];
            // Trial mode exposes only the first two previews; the other nine get the locked
            // texture and the name "locked", so confirming them in Update only plays the exit
            // sound.
            if (Guide.IsTrialMode)
            {
                backgrounds[0] = Content.Load<Texture2D>(@"Content\backgrounds\mars\mars_preview");
                backgrounds[1] = Content.Load<Texture2D>(@"Content\backgrounds\metal\metal_preview");
                for (int i = 2; i <= 10; i++)
                {
                    backgrounds[i] = Content.Load<Texture2D>(@"Content\graphics\select\locked");
                    backgrounds[i].Name = "locked";
                }
            }
            else
            {
                if (!fast_load)
                {
                    for (int i = 0; i <= 10; i++)
                    {
                        // Preview path built from the bg enum name of each index, as
                        // backgrounds\<name>\<name>_preview.
                        backgrounds[i] = Content.Load<Texture2D>(@"Content\backgrounds\" + ((bg)i).ToString() + "\\" + ((bg)i).ToString() + "_preview");
                    }
                }
            }
            
            colorSelection = new Color[MAX_SEL_COLOR] { Color.White, Color.Red, Color.Yellow, Color.LightBlue, Color.Gray, Color.Purple, Color.Lime, Color.Orange};
            selectgrid = new selectBlocks[MAX_SELECTABLE];

            // Grid indices fix screen placement: even indices form the left column, odd the right,
            // and row = index / 2. So the assignment order below does not matter, but each index
            // does.
            if (Guide.IsTrialMode)
            {
                selectgrid[0].name = "stickman";
                if (!fast_load)
                    selectgrid[0].face = Content.Load<Texture2D>(@"Content\graphics\select\stickman");
                selectgrid[0].name_sound = m_SoundBank.GetCue("stickman");
                selectgrid[1].name = "bigguy";
                if (!fast_load)
                    selectgrid[1].face = Content.Load<Texture2D>(@"Content\graphics\select\bigguy");
                selectgrid[1].name_sound = m_SoundBank.GetCue("bigguy");
                
                if (!fast_load)
                {
                    // Trial mode fills every remaining cell, 2 to 11, as locked, including cell
                    // 11, so picking cell 11 in trial mode reaches the locked check in Update
                    // instead of the random pick.
                    for (int i = 2; i < selectgrid.Length; i++)
                    {
                        selectgrid[i].name = "Locked";
                        selectgrid[i].face = Content.Load<Texture2D>(@"Content\graphics\select\locked");
                        selectgrid[i].name_sound = m_SoundBank.GetCue("yaatom");
                    }
                }
            }
            else
            {
                selectgrid[0].name = "stickman";
                if (!fast_load)
                    selectgrid[0].face = Content.Load<Texture2D>(@"Content\graphics\select\stickman");
                selectgrid[0].name_sound = m_SoundBank.GetCue("stickman");
                selectgrid[1].name = "bigguy";
                if (!fast_load)
                    selectgrid[1].face = Content.Load<Texture2D>(@"Content\graphics\select\bigguy");
                selectgrid[1].name_sound = m_SoundBank.GetCue("bigguy");
                selectgrid[6].name = "guard";
                if (!fast_load)
                    selectgrid[6].face = Content.Load<Texture2D>(@"Content\graphics\select\guard");
                selectgrid[6].name_sound = m_SoundBank.GetCue("guard");
                selectgrid[3].name = "ant";
                if (!fast_load)
                    selectgrid[3].face = Content.Load<Texture2D>(@"Content\graphics\select\ant");
                selectgrid[3].name_sound = m_SoundBank.GetCue("ant");
                selectgrid[4].name = "lily";
                if (!fast_load)
                    selectgrid[4].face = Content.Load<Texture2D>(@"Content\graphics\select\lily");
                selectgrid[4].name_sound = m_SoundBank.GetCue("lily");
                selectgrid[5].name = "j-maik-bot";
                if (!fast_load)
                    selectgrid[5].face = Content.Load<Texture2D>(@"Content\graphics\select\j-maik-bot");
                selectgrid[5].name_sound = m_SoundBank.GetCue("j-maik-bot");
                selectgrid[2].name = "stickgirl";
                if (!fast_load)
                    selectgrid[2].face = Content.Load<Texture2D>(@"Content\graphics\select\stickgirl");
                selectgrid[2].name_sound = m_SoundBank.GetCue("stickgirl");
                selectgrid[7].name = "fosforo";
                if (!fast_load)
                    selectgrid[7].face = Content.Load<Texture2D>(@"Content\graphics\select\fosforo");
                selectgrid[7].name_sound = m_SoundBank.GetCue("fosforo");
                selectgrid[8].name = "bilto";
                if (!fast_load)
                    selectgrid[8].face = Content.Load<Texture2D>(@"Content\graphics\select\bilto");
                selectgrid[8].name_sound = m_SoundBank.GetCue("bilto");
                selectgrid[9].name = "queeve";
                if (!fast_load)
                    selectgrid[9].face = Content.Load<Texture2D>(@"Content\graphics\select\queeve");
                selectgrid[9].name_sound = m_SoundBank.GetCue("queeve");
                // Cell 10 starts as a locked placeholder, and cell 11 is the random choice handled
                // specially in Update.
                if (!fast_load)
                {
                    selectgrid[10].name = "Locked";
                    selectgrid[10].face = Content.Load<Texture2D>(@"Content\graphics\select\locked");
                    selectgrid[10].name_sound = m_SoundBank.GetCue("yaatom");
                    selectgrid[11].name = "Random";
                    selectgrid[11].face = Content.Load<Texture2D>(@"Content\graphics\select\random");
                    selectgrid[11].name_sound = m_SoundBank.GetCue("yaatom");
                }
                // With the boss unlocked, cell 10 is renamed so it passes the locked check and can
                // also come up from the random pick.
                if (Game1.BossUnlocked)
                {
                    selectgrid[10].name = "yaatom";
                    if (!fast_load)
                        selectgrid[10].face = Content.Load<Texture2D>(@"Content\graphics\select\yaatom");
                    selectgrid[10].name_sound = m_SoundBank.GetCue("yaatom");
                }
            }
        }

        /// <summary>
        /// Load must have run, since this positions the existing selectgrid; number becomes
        /// p_number and sizes selector. Example with r = (0,0,1280,720): scaleX = 115, even cells
        /// at x = 640 - 57 - 57 = 526, odd cells at x = 583 + 57 = 640, and rows start at y = 115 /
        /// 6 = 19 and step by 115.
        /// </summary>
        public void CreateDisplayArea(ref player[] p, int number, Rectangle r)
        {
            p_number = number;
            selector = new active_player[p_number];
            scaleX = (int)(r.Width * SELECT_SIZE);
            scaleY = scaleX;

            int direc = 1;
            int xoffset = scaleX / 2;
            int ytop = scaleY / 6;
            for (int i = 0; i < MAX_SELECTABLE; i++)
            {
                // direc selects the column: even i shifts left by half a cell and odd i right, so
                // the two columns meet at the rectangle's centre.
                if (i % 2 == 0) direc = -1;
                else direc = 1;
                selectgrid[i].pos = new Vector2(r.Width /2 - scaleX/2+ r.X + xoffset*direc,
                    ytop + r.Y+ (i / 2) * scaleY);
            }

            // Portrait slots are twice the cell size and sit in the corners, inset scaleX / 6
            // horizontally and scaleY / 2.5 vertically (19 and 46 for a 115-pixel cell).
            xoffset = scaleX / 6;
            ytop = (int)(scaleY / 2.5d);
            for (int i = 0; i < p_number; i++)
            {
                // Adds one per already active player to number_Playing, which is 1 on a new
                // instance and 0 after Dispose.
                if (p[i].active)
                    number_Playing++;

                selector[i].active = p[i].active;
                selector[i].selected = false;
                selector[i].colorSelected = false;
                selector[i].selColor = 0;
                switch (i)
                {
                    case 0:
                        selector[i].pos.X = r.X + xoffset;
                        selector[i].pos.Y = r.Y + ytop;
                        // Player 0 is marked active here regardless of p[0].active.
                        selector[i].active = true;
                        selector[i].pcolor = Color.Blue;
                        // Each cursor starts on that player's previous pick stored in
                        // Game1.player_selections.
                        selector[i].hblock = Game1.player_selections[i];
                        break;
                    case 1:
                        selector[i].pos.X = r.Width - scaleX - xoffset;
                        selector[i].pos.Y = r.Y + ytop;
                        selector[i].pcolor = Color.Yellow;
                        selector[i].hblock = Game1.player_selections[i];
                        break;
                    case 2:
                        selector[i].pos.X = r.X + xoffset;
                        // Bottom slots sit 2 * scaleY + ytop above the rectangle's bottom edge,
                        // leaving room for the double-size portrait.
                        selector[i].pos.Y = r.Height + r.Y - scaleY * 2 - ytop;
                        selector[i].pcolor = Color.Green;
                        selector[i].hblock = Game1.player_selections[i];
                        break;
                    case 3:
                        selector[i].pos.X = r.Width - scaleX - xoffset;
                        selector[i].pos.Y = r.Height + r.Y - scaleY * 2 - ytop ;
                        selector[i].pcolor = Color.Red;
                        selector[i].hblock = Game1.player_selections[i];
                        break;
                }
            }
        }

        /// <summary>
        /// Called once per frame. gstate is set to QuitToMain, LoadPrelude or Loading when the
        /// screen ends; f_bg receives the chosen background, and playing receives the ready count.
        /// </summary>
        public void Update(ref player[] p, ref GameTime gt, ref GameType gtype, ref GameState gstate, ref int f_bg, ref int playing)
        {
            this.gtype = gtype;
            blinking.Update(ref gt);
            t1.Update(ref gt);
            // Restarting the blink timer on expiry keeps the blink flag flipping at a steady
            // period.
            if (blinking.TimerDone())
            {
                blinking.StartTimer();
                toggle();
            }
            switch (gtype)
            {
                case GameType.Single:
                case GameType.Practice:
                case GameType.Versus:
                case GameType.TeamVS:
                    // When single_player_Defeated is false, the interactive grid is skipped; the
                    // solo branch below picks the background, and the stored character is reused.
                    if (Game1.single_player_Defeated)
                    {
                        //Generic Controls
                        for (int i = 0; i < p_number; i++)
                        {
                            //go into select screen
                            if (p[i].controller_state[(int)control.start] && !selector[i].active && !selectBackground)
                            {
                                // TeamVS and Single accept a join only while number_Playing is
                                // below 1.
                                if (gtype == GameType.TeamVS || gtype == GameType.Single)
                                {
                                    if (number_Playing < 1)
                                    {
                                        selector[i].active = true;
                                        number_Playing++;
                                    }
                                }
                                else
                                {
                                    // Other modes take up to four players. The next free slot,
                                    // number_Playing, is activated, and its player_num is swapped
                                    // with the pressing pad's, so the controller that pressed
                                    // start drives that slot.
                                    if (number_Playing < 4)
                                    {
                                        selector[number_Playing].active = true;
                                        PlayerIndex j = p[number_Playing].player_num;
                                        p[number_Playing].player_num = p[i].player_num;
                                        p[i].player_num = j;
                                        number_Playing++;
                                    }
                                }
                            }
                            // All selection input below is read only on frames where t1 has
                            // elapsed, which spaces out cursor moves while a direction is held.
                            if (t1.TimerDone())
                            {
                                if (selector[i].active && !selector[i].selected)
                                {
                                    // Areleased and Breleased are cleared on use so that one press
                                    // acts once.
                                    if (p[i].controller_state[(int)control.a] && p[i].Areleased)
                                    {
                                        // Outside trial mode, cell 11 picks a random character.
                                        // Next's upper bound is exclusive, so rn is 0..10 with the
                                        // boss unlocked and 0..9 otherwise, and the random cell
                                        // itself is never the result.
                                        if (selector[i].hblock == 11 && !Guide.IsTrialMode)
                                        {
                                            Random r = new Random();
                                            int rn;
                                            if (Game1.BossUnlocked) rn = r.Next(0, 11);
                                            else rn = r.Next(0, 10);
                                            selector[i].hblock =rn;
                                            p[i].Areleased = false;
                                            selector[i].selected = true;
                                            selector[i].name = selectgrid[selector[i].hblock].name;
                                            PlaySound(ref selectgrid[selector[i].hblock].name_sound, selectgrid[selector[i].hblock].name, ref m_SoundBank);
                                        }
                                        else
                                        {
                                            // A locked cell rejects the pick: the exit sound plays
                                            // only if it is not already sounding, and Update
                                            // returns at once for this frame.
                                            if (selectgrid[selector[i].hblock].name.ToLower() == "locked")
                                            {
                                                if (Game1.exitMenu.IsStopped) PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                                return;
                                            }
                                            p[i].Areleased = false;
                                            selector[i].selected = true;
                                            selector[i].name = selectgrid[selector[i].hblock].name;
                                            PlaySound(ref selectgrid[selector[i].hblock].name_sound, selectgrid[selector[i].hblock].name, ref m_SoundBank);
                                        }
                                    }
                                    // B on the grid removes the player, marks the matching
                                    // Game1.gamers entry inactive and leaves the whole screen by
                                    // setting gstate to QuitToMain.
                                    if (p[i].controller_state[(int)control.b] && p[i].Breleased)
                                    {
                                        number_Playing--;
                                        selector[i].active = false;
                                        selector[i].selected = false;
                                        selector[i].selColor = 0;
                                        Game1.gamers[i].active = false;
                                        p[i].Breleased = false;
                                        PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                        gstate = GameState.QuitToMain;
                                        return;
                                    }

                                    // holder keeps the old cell so the menu sound plays only when
                                    // the cursor actually moved.
                                    int holder = selector[i].hblock;
                                    // Up/down move a whole row (±2). Right moves only from an even
                                    // (left) cell and left only from an odd (right) cell, so
                                    // horizontal moves never change row.
                                    if (p[i].controller_state[(int)control.dup] || p[i].controller_state[(int)control.up])
                                        selector[i].hblock -= 2;
                                    if (p[i].controller_state[(int)control.ddown] || p[i].controller_state[(int)control.down])
                                        selector[i].hblock += 2;
                                    if (p[i].controller_state[(int)control.dright] || p[i].controller_state[(int)control.right])
                                        if (selector[i].hblock % 2 == 0)
                                            selector[i].hblock += 1;
                                    if (p[i].controller_state[(int)control.dleft] || p[i].controller_state[(int)control.left])
                                        if ((selector[i].hblock + 1) % 2 == 0)
                                            selector[i].hblock -= 1;

                                    // Out-of-range moves are undone rather than wrapped: from cell
                                    // 1, up gives -1 and returns to 1; from cell 10, down gives 12
                                    // and returns to 10.
                                    if (selector[i].hblock < 0)
                                        selector[i].hblock += 2;
                                    else if (selector[i].hblock >= MAX_SELECTABLE)
                                        selector[i].hblock -= 2;

                                    if (holder != selector[i].hblock) PlaySound(ref Game1.menu_Selection, "menu", ref Game1.SBank);
                                }
                                else if (selector[i].selected && !selector[i].colorSelected)
                                {
                                    // With the character fixed, the player now chooses a tint. A
                                    // confirms; in Versus the confirm is refused with the exit
                                    // sound until at least two players have joined.
                                    if (p[i].controller_state[(int)control.a] && p[i].Areleased)
                                    {

                                        if (gtype == GameType.Versus)
                                        {
                                            if (number_Playing < 2)
                                            {
                                                PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                            }
                                            else
                                            {
                                                p[i].Areleased = false;
                                                selector[i].colorSelected = true;
                                                players_Ready++;
                                                // first_Ready records whoever readies first; that
                                                // index controls the background stage, and its color
                                                // tints the background title.
                                                if (players_Ready == 1) first_Ready = i;
                                                PlaySound(ref Game1.selected, "selected", ref Game1.SBank);
                                            }
                                        }
                                        else
                                        {
                                            p[i].Areleased = false;
                                            selector[i].colorSelected = true;
                                            players_Ready++;
                                            if (players_Ready == 1) first_Ready = i;
                                            PlaySound(ref Game1.selected, "selected", ref Game1.SBank);
                                        }
                                    }

                                    // Re-checked because the A branch above may just have set
                                    // colorSelected; a confirmed player ignores B and the color
                                    // keys.
                                    if (!selector[i].colorSelected)
                                    {
                                        // B returns to the grid and resets the tint to index 0;
                                        // the cursor stays on the chosen cell.
                                        if (p[i].controller_state[(int)control.b] && p[i].Breleased)
                                        {
                                            selector[i].selected = false;
                                            selector[i].selColor = 0;
                                            p[i].Breleased = false;
                                            PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                        }

                                        if (p[i].controller_state[(int)control.dup] || p[i].controller_state[(int)control.up]) //colorMinus
                                        {
                                            selector[i].selColor--;
                                            PlaySound(ref Game1.menu_Selection, "menu", ref Game1.SBank);
                                        }
                                        if (p[i].controller_state[(int)control.ddown] || p[i].controller_state[(int)control.down]) //colorPlus
                                        {
                                            selector[i].selColor++;
                                            PlaySound(ref Game1.menu_Selection, "menu", ref Game1.SBank);
                                        }

                                        // The color index clamps rather than wraps: up from 0
                                        // stays 0, and down from 7 stays 7.
                                        if (selector[i].selColor < 0)
                                            selector[i].selColor = 0;
                                        else if (selector[i].selColor > MAX_SEL_COLOR - 1)
                                            selector[i].selColor = MAX_SEL_COLOR - 1;
                                    }
                                }
                                else if (number_Playing - players_Ready == 0)
                                {

                                    // Reached for a player in neither earlier stage once every
                                    // joined player has readied. Picks are copied into
                                    // Game1.player_selections so the next visit starts cursors
                                    // there, and the screen moves to background choice.
                                    if (gtype == GameType.Versus)
                                    {
                                        if (number_Playing >= 2)
                                        {
                                            playing = players_Ready;
                                            for (int j = 0; j < Game1.player_selections.Length; j++) Game1.player_selections[j] = selector[j].hblock;
                                            selectBackground = true;
                                        }
                                    }
                                    else
                                    {
                                        playing = players_Ready;
                                        for (int j = 0; j < Game1.player_selections.Length; j++) Game1.player_selections[j] = selector[j].hblock;
                                        selectBackground = true;
                                    }

                                }
                            }
                        }
                    }

                    //Solo Controls
                    if ((gtype == GameType.Single || gtype == GameType.TeamVS) && (selectBackground || !Game1.single_player_Defeated))
                    {
                        // Single and TeamVS skip manual background choice: sel_bg follows the
                        // arcade roster position modulo 11 (position 13 gives background 2) and is
                        // fixed at once.
                        sel_bg = Game1.roster_Position % MAX_BGS;
                        bg_selected = true;
                    }

                    // Background browsing is driven only by the first player to ready and, like
                    // the grid, only on t1 frames.
                    if (selectBackground && t1.TimerDone())
                    {
                        if (p[first_Ready].controller_state[(int)control.a] && p[first_Ready].Areleased)
                        {
                            // Locked previews refuse confirmation; break leaves the switch, so
                            // nothing else in Update runs this frame.
                            if (backgrounds[sel_bg].Name.ToLower().Equals("locked"))
                            {
                                if (Game1.exitMenu.IsStopped) PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                break;
                            }
                            p[first_Ready].Areleased = false;
                            bg_selected = true;
                            PlaySound(ref Game1.selected, "selected", ref Game1.SBank);
                        }

                        if (!bg_selected)
                        {
                            if (p[first_Ready].controller_state[(int)control.dright] || p[first_Ready].controller_state[(int)control.right])
                                sel_bg += 1;
                            if (p[first_Ready].controller_state[(int)control.dleft] || p[first_Ready].controller_state[(int)control.left])
                                sel_bg -= 1;
                            // Browsing wraps: left from 0 goes to 10, and right from 10 goes to 0.
                            if (sel_bg < 0)
                                sel_bg = MAX_BGS - 1;
                            else if (sel_bg >= MAX_BGS)
                                sel_bg = 0;
                        }
                    }

                    // Reports the background, builds the players and chooses the next state,
                    // running on the same frame bg_selected is set.
                    if (bg_selected)
                    {
                        f_bg = sel_bg;
                        if (Game1.single_player_Defeated)
                        {
                            // Each active selector creates its player with its chosen name and
                            // tint at x = 100 * i; single_player_Color ends up with the tint of
                            // the last active index.
                            for (int i = 0; i < p.Length; i++)
                            {
                                if (selector[i].active)
                                {
                                    Game1.single_player_Color = colorSelection[selector[i].selColor];
                                    p[i].CreatePlayer(selector[i].name, edge_d * i, 0, 1, selector[i].active, colorSelection[selector[i].selColor]);
                                }
                            }
                            Game1.num_playing = number_Playing;

                        }
                        else
                        {
                            // When single_player_Defeated is false, only player 0 is recreated,
                            // from the stored name and color.
                            p[0].CreatePlayer(Game1.single_player_Name, edge_d, 0, 1, true, Game1.single_player_Color);
                        }

                        // A lone player in Single or Practice gets an AI opponent in slot 1, taken
                        // from arcade_Roster at the current position. Setting
                        // single_player_Defeated to false sends later visits down the solo path.
                        if (number_Playing == 1 && (gtype == GameType.Single || gtype == GameType.Practice))
                        {
                            if (Game1.single_player_Defeated)
                            {
                                Game1.single_player_Name = selector[0].name;
                            }
                            p[1].active = true;
                            p[1].AI = true;
                            number_Playing++;
                            Game1.num_playing = number_Playing;
                            Game1.single_player_Defeated = false;
                            // Opponent tint: White, unless the opponent is the same character and
                            // the player's tint is also White; then the loop steps k to 1 and
                            // picks Red. Any other player tint leaves tmp_col at White, since the
                            // loop condition is false at once.
                            Color tmp_col = Color.White;
                            int k = 0;
                            if (Game1.arcade_Roster[Game1.roster_Position].ToLower().Equals(Game1.single_player_Name.ToLower()))
                            {
                                while (Game1.single_player_Color.Equals(tmp_col))
                                {
                                    k++;
                                    k %= colorSelection.Length;
                                    tmp_col = colorSelection[k];
                                }
                            }
                            p[1].CreatePlayer(Game1.arcade_Roster[Game1.roster_Position], 0, 0, -1, true, tmp_col);
                        }
                        else if (number_Playing == 1 && gtype == GameType.TeamVS)
                        {
                            // TeamVS with one human fills slots 1 to 3 with AI players, each with
                            // a random tint. At roster position 10 all three are yaatom; otherwise
                            // each is drawn from the first ten roster entries.
                            Random r = new Random();
                            if (Game1.single_player_Defeated)
                            {
                                Game1.single_player_Name = selector[0].name;
                            }
                            for (int i = number_Playing; i < 4; i++)
                            {
                                p[i].active = true;
                                p[i].AI = true;
                                number_Playing++;
                                if (Game1.roster_Position == 10)
                                    p[i].CreatePlayer("yaatom", 0, 0, -1, true, colorSelection[r.Next(0, colorSelection.Length)]);
                                else
                                    p[i].CreatePlayer(Game1.arcade_Roster[r.Next(0, 10)], 0, 0, -1, true, colorSelection[r.Next(0, colorSelection.Length)]);
                            }
                            Game1.num_playing = number_Playing;
                            Game1.single_player_Defeated = false;
                        }

                        // The first Single round (roster position 0) goes to LoadPrelude; every
                        // other case goes to Loading.
                        if (Game1.roster_Position == 0 && gtype == GameType.Single)
                            gstate = GameState.LoadPrelude;
                        else
                            gstate = GameState.Loading;
                    }
                    // Restarted only after expiry, so input frames are spaced by the t1 period.
                    if (t1.TimerDone()) t1.StartTimer();
                    break;
                // Cooperative has no selection handling; Update only advances the timers for it.
                case GameType.Cooperative:
                    break;

            }
        }

        /// <summary>
        /// Reads only state set by Update and CreateDisplayArea; r positions the loading text, the
        /// background preview and the labels.
        /// </summary>
        public void Display(SpriteBatch batch, Rectangle r)
        {

            int xoffset = scaleX / 2;
            int ytop = scaleY / 6;

            // Mirrors the solo path in Update: a Single or TeamVS visit with
            // single_player_Defeated false shows only a loading message.
            if ((gtype == GameType.Single || gtype == GameType.TeamVS) && !Game1.single_player_Defeated)
            {
                batch.DrawString(gamefont, "LOADING...",
                    new Vector2(r.Width / 2, r.Height / 2), Color.White, 0.0f, new Vector2(0, 0), 2f, SpriteEffects.None, 0.5f);
            }
            else
            {
                if (!selectBackground)
                {
                    for (int i = 0; i < MAX_SELECTABLE; i++)
                    {
                        // Face first, then the box frame over it, both at cell size.
                        batch.Draw(selectgrid[i].face, new Rectangle((int)selectgrid[i].pos.X, (int)selectgrid[i].pos.Y, scaleX, scaleY), Color.White);
                        batch.Draw(box, new Rectangle((int)selectgrid[i].pos.X, (int)selectgrid[i].pos.Y, scaleX, scaleY), Color.White);
                    }
                    // Trial message centered horizontally by using half its measured width as the
                    // origin, three quarters of the way down the rectangle.
                    if (Guide.IsTrialMode)
                        batch.DrawString(gamefont, "Buy The Game to Unlock 8 More Characters", new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, r.Height / 2 + r.Height / 4), Color.White, 0f, new Vector2(gamefont.MeasureString("Buy The Game to Unlock 8 More Characters").X / 2, -gamefont.LineSpacing), 2f, SpriteEffects.None, 0f);

                    Game1.DrawButton(batch, "Press", "  To Select", new Vector2(35, 35), new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, r.Bottom - gamefont.LineSpacing + 5), Game1.A_Button, Color.White);
                }
                else
                {
                    string bg_txt = ((bg)sel_bg).ToString();

                    // Preview at half the rectangle's size, centered: for 1280×720 it is 640×360
                    // at (320,180), plus r's offset.
                    batch.Draw(backgrounds[sel_bg], new Rectangle((int)(r.Width / 2 - ((r.Width * 0.5) / 2)) + r.X, (int)(r.Height / 2 - ((r.Height * 0.5) / 2)) + r.Y,
                        (int)(r.Width * 0.5), (int)(r.Height * 0.5)), Color.White);
                    // Title cell (400,200) of SelectLabels, tinted with the first-ready player's
                    // color.
                    batch.Draw(SelectLabels, new Rectangle((int)(Game1.graphics.PreferredBackBufferWidth / 2 - r.Width * 0.4f / 2), (int)(r.Height / 4 - ((r.Height * 0.4) / 2)) + r.Y,
                       (int)(r.Width * 0.4), (int)(r.Height * 0.25)), new Rectangle(400, 200, 400, 100), selector[first_Ready].pcolor);
                    // Scroll hint rotated a quarter turn (pi/2), sized from the back-buffer
                    // height.
                    Game1.DrawButton(batch, " ", " ", new Vector2(Game1.graphics.PreferredBackBufferHeight * 0.111111f, Game1.graphics.PreferredBackBufferHeight * 0.2222f), new Vector2(Game1.graphics.PreferredBackBufferWidth / 2 + ((int)(Game1.graphics.PreferredBackBufferHeight * 0.111111f *1.5)), Game1.graphics.PreferredBackBufferHeight / 2 - (int)(r.Height * 0.35)), Game1.Scrolling, Color.SkyBlue, false, MathHelper.Pi / 2);



                    // Background name taken from the bg enum and centered by half its measured
                    // width.
                    batch.DrawString(gamefont, bg_txt.ToUpper(),
                        new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, r.Height / 2 + r.Height / 4), Color.White, 0.0f, new Vector2(gamefont.MeasureString(bg_txt.ToUpper()).X / 2, -gamefont.LineSpacing), 2f, SpriteEffects.None, 0f);
                    // Names the controlling player through PlayerIndex of first_Ready, e.g. index
                    // 0 gives "PlayerOne".
                    batch.DrawString(gamefont, "Player" + ((PlayerIndex)first_Ready).ToString(),
                        new Vector2(Game1.graphics.PreferredBackBufferWidth/2, Game1.graphics.PreferredBackBufferHeight/2 + gamefont.LineSpacing*8.8f), Color.SkyBlue, 0.0f, new Vector2(gamefont.MeasureString("Player" + ((PlayerIndex)first_Ready).ToString() + "   ").X *2, 0), Game1.gameFontSize, SpriteEffects.None, 0f);
                    Game1.DrawButton(batch, "Press", "  To Select", new Vector2(35, 35), new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, Game1.graphics.PreferredBackBufferHeight / 2 + gamefont.LineSpacing * 8.8f), Game1.A_Button, Color.White);
                }

                xoffset = scaleX / 2;
                ytop = scaleY / 3;
                for (int i = 0; i < p_number; i++)
                {

                    // Active players get a highlight frame on the cursor cell (grid stage only), a
                    // double-size portrait tinted with the chosen color, and the cell's name below
                    // it.
                    if (selector[i].active)
                    {
                        if (!selectBackground) batch.Draw(selected, new Rectangle((int)selectgrid[selector[i].hblock].pos.X, (int)selectgrid[selector[i].hblock].pos.Y, scaleX, scaleY), selector[i].pcolor);
                        batch.Draw(selectgrid[selector[i].hblock].face, new Rectangle((int)selector[i].pos.X, (int)selector[i].pos.Y, scaleX * 2, scaleY * 2), colorSelection[selector[i].selColor]);
                        batch.DrawString(gamefont, selectgrid[selector[i].hblock].name.ToUpper(), new Vector2((int)selector[i].pos.X, (int)(selector[i].pos.Y + scaleY * 2)), Color.White, 0f, new Vector2(0, 0), 2f, SpriteEffects.None, 0.5f);
                    }
                    else if ((gtype == GameType.Versus || gtype == GameType.Practice || gtype == GameType.Cooperative) && !selectBackground)
                    {
                        // Empty slots in Versus, Practice or Cooperative flash cell (400,300)
                        // while blink is set, during the grid stage only.
                        if (blink)
                            batch.Draw(SelectLabels, new Rectangle((int)selector[i].pos.X, (int)selector[i].pos.Y, scaleX * 2, scaleY), new Rectangle(400, 300, 400, 100), selector[i].pcolor);
                    }
                    // Per-player label, one 400×100 cell per index, drawn above the portrait:
                    // player 0 uses (0,400), 1 uses (400,400), 2 uses (0,500) and 3 uses
                    // (400,500).
                    if (selector[i].active || !selectBackground)
                    {
                        if (i < 2) ytop = 400;
                        else ytop = 500;
                        if (i % 2 == 0) xoffset = 0;
                        else xoffset = 400;
                        batch.Draw(SelectLabels, new Rectangle((int)(selector[i].pos.X - scaleX/2), (int)(selector[i].pos.Y - scaleY*1.3), scaleX*3, scaleY*2), new Rectangle(xoffset, ytop, 400, 100), selector[i].pcolor);
                    }

                    // During the color stage, a scroll hint is drawn beside the portrait and cell
                    // (0,300) below it.
                    if (selector[i].selected && !selector[i].colorSelected)
                    {
                        Game1.DrawButton(batch, " ", " ", new Vector2(Game1.graphics.PreferredBackBufferHeight * 0.111111f, Game1.graphics.PreferredBackBufferHeight * 0.2222f), new Vector2((int)selector[i].pos.X, (int)(selector[i].pos.Y + scaleY / 4f)), Game1.Scrolling, Color.SkyBlue,false);
                        batch.Draw(SelectLabels, new Rectangle((int)selector[i].pos.X, (int)(selector[i].pos.Y + scaleY), scaleX * 2, scaleY), new Rectangle(0, 300, 400, 100), selector[i].pcolor);
                    }
                    // Ready players flash cell (0,200) and a text prompt until the background
                    // stage begins.
                    if (selector[i].colorSelected && !selectBackground)
                    {
                        if (blink)
                        {
                            batch.Draw(SelectLabels, new Rectangle((int)selector[i].pos.X, (int)(selector[i].pos.Y + scaleY), scaleX * 2, scaleY), new Rectangle(0, 200, 400, 100), selector[i].pcolor);
                            batch.DrawString(gamefont, "Press A To Ready", new Vector2((int)selector[i].pos.X, (int)(selector[i].pos.Y + scaleY*2.5)), Color.White);
                        }
                    }
                }
            }
        }
    }
}
