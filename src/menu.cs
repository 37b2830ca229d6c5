/*
 * Drives the start menu and the pause menu. Update consumes one-shot up, down and confirm flags
 * through ref parameters, moves the highlighted option, and on confirm writes the next GameState
 * and GameType into the caller's variables. Draw cuts each option from the label sprite sheet,
 * centred in the area given to SetBounds. The highlighted option is drawn wider and in
 * selected_color. SetBounds must run before Draw, because positions come from xbound, ybound, x
 * and y.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace WindowsGame1
{
    public class menu
    {
        
        /// <summary>
        /// Update steps through these values by arithmetic, so their order is the on-screen order,
        /// and wrapping relies on arcade being first and quit last.
        /// </summary>
        public enum start_menu {arcade,practice, versus,tversus ,coop,options, quit}
        /// <summary>
        /// cont and quit are the first pause screen; yes and no belong to the quit confirmation.
        /// </summary>
        public enum pause_menu {cont, yes, no, quit }
        public enum menu_type {start,pause,select,buy,gameover,credits,versus}
        public font f1;
        public int num_players;
        public int xbound;
        public int ybound;
        public int x;
        public int y;
        public int vx;
        public int vy;
        public int scaleX;
        public int scaleY;
        public int spacing;
         public menu.menu_type type;
        private Texture2D label; //title
        public string menu_name;
        public Rectangle r;
        public Color tint = Color.Yellow;
        public Color selected_color = Color.GreenYellow;
        public int num_menu_items = 1;
        public bool selected = false;
        /// <summary>
        /// True while the pause menu is showing the yes/no quit confirmation instead of
        /// continue/quit.
        /// </summary>
        public bool quit = false;
        /// <summary>
        /// Width multiplier for the highlighted option; other options are drawn at 0.75 of scaleX.
        /// </summary>
        public float s_scale = 1.3f;
        
        public menu.start_menu option = menu.start_menu.arcade;
        public menu.pause_menu poption = menu.pause_menu.cont;
        public string m_path = "\\graphics\\menus\\";
        public menu()
        {
            xbound = ybound = x = y = 0;
            scaleY = 200;
            scaleX= 200;
        }

        /// <summary>
        /// Sizes the menu from scale.X. For example, 1280 gives scaleX 400, scaleY 100, spacing 50
        /// and s_scale about 1.30. So a highlighted option is about 520 wide and the others 300.
        /// </summary>
        public menu(int player_num,menu.menu_type mtype, string name, Point scale)
        {
            num_players = player_num;
            menu_name = name;
            type = mtype;
            scaleX = (int)(scale.X / 3.2);
            scaleY = scaleX / 4;
            spacing = scaleY / 2;
            s_scale = ((float)scale.X/984f);
            switch (type)
            {
                case menu_type.start:
                    break;
                case menu_type.select:
                    break;

            }
            
        }

        public void LoadTexture(ref ContentManager content)
        {
        }
        /// <summary>
        /// The input flags are ref so the menu can clear up and down after acting on them, making
        /// one press move one step. gs and gt are ref so a confirm can change the game state and
        /// mode directly.
        /// </summary>
        public void Update(ref bool up, ref bool down, ref bool button, ref GameState gs, ref GameType gt)
        {
            switch (type)
            {
                case menu_type.start:
                    if (up==true)
                    {
                        // Stepping back from arcade gives -1 through the enum cast, which the
                        // check below wraps around to quit.
                        option =(menu.start_menu) (option - 1);
                        if ((int)option < 0)
                            option = menu.start_menu.quit;
                        up = false;
                    }
                    else if (down)
                    {
                        option =(menu.start_menu) (option + 1);
                        // Stepping past quit wraps back to arcade.
                        if(option > menu.start_menu.quit)
                            option = menu.start_menu.arcade;
                        down = false;
                    }
                    if (button)
                    {
                        switch (option)
                        {

                            case start_menu.arcade:
                                // The five play modes all go to the select screen and differ only
                                // in the GameType they set.
                                gs = GameState.SelectScreen;
                                gt = GameType.Single;
                                       
                                break;
                            case start_menu.practice:
                                gs = GameState.SelectScreen;
                                gt = GameType.Practice;
                                break;
                            case start_menu.versus:
                                gs = GameState.SelectScreen;
                                gt = GameType.Versus;
                                break;
                            case start_menu.tversus:
                                gs = GameState.SelectScreen;
                                gt = GameType.TeamVS;
                                break;
                            case start_menu.coop:
                                gs = GameState.SelectScreen;
                                gt = GameType.Cooperative;
                                break;
                              
                            case start_menu.options:
                                    gs = GameState.LoadOptions;
                                    gt = GameType.Options;
                                break;
                            case start_menu.quit:
                                // Quit changes only the state and leaves the game type as it was.
                                gs = GameState.Quit;
                                break;
                        }
                    }
                    break;
                case menu_type.pause:
                    // On the pause menu, up and down only toggle within the active pair (yes/no
                    // while confirming, cont/quit otherwise) and never wrap.
                    if (up == true)
                    {
                       
                        if (quit)
                        {
                            if (poption == pause_menu.no)
                                poption = pause_menu.yes;
                        }
                        else
                        {
                            if (poption == pause_menu.quit)
                                poption = pause_menu.cont;
                        }
                        up = false;
                    }
                    else if (down)
                    {
                        if (quit)
                        {
                            if (poption == pause_menu.yes)
                                poption = pause_menu.no;
                        }
                        else
                        {
                            if (poption == pause_menu.cont)
                                poption = pause_menu.quit;
                        }
                        down = false;
                    }
                    
                    if(button)
                    {
                        switch (poption)
                        {
                            // Confirming yes resets the menu to its first screen with cont
                            // highlighted before asking for the return to the main menu, so a
                            // later pause starts clean.
                            case pause_menu.yes:
                                poption = pause_menu.cont;
                                quit = false;
                                gs =  GameState.QuitToMain;
                                break;
                            // Declining returns to the continue/quit screen with the state
                            // unchanged.
                            case pause_menu.no:

                                poption = pause_menu.cont;
                                quit = false;
                                break;
                            // What continue does depends on the current state, so this same option
                            // also serves the victory and continue screens.
                            case pause_menu.cont:
                                if (gs == GameState.PauseMenu)
                                {
                                    gs = GameState.PlayGame;
                                }
                                else if (gs == GameState.Victory)
                                {
                                    // A defeated single player in Single or TeamVS mode gets the
                                    // continue screen, with the match timer set to 10000 and
                                    // started.
                                    if (Game1.single_player_Defeated && (gt == GameType.Single  || gt == GameType.TeamVS))
                                    {
                                        gs = GameState.Continue;
                                        Game1.matchTimer.SetTimer(10000);
                                        Game1.matchTimer.StartTimer();
                                    }
                                    else if (gt == GameType.Versus)
                                        gs = GameState.QuitToSelect;
                                    else if (Game1.roster_Position == 1)
                                    {
                                        // In other modes a victory at roster position 1 goes to
                                        // the ending; otherwise it returns to the select screen.
                                        gs = GameState.LoadEnding;
                                    }
                                    else
                                        gs = GameState.QuitToSelect;
                                }
                                else if (gs == GameState.Continue)
                                    gs = GameState.QuitToSelect;
                                break;
                            case pause_menu.quit:
                                // Choosing quit opens the confirmation with yes highlighted. It
                                // clears the caller's button flag so the press is consumed.
                                poption = pause_menu.yes;
                                button = false;
                                quit = true;
                                break;
                        }
                    }
                    break;
                case menu_type.versus:
                    break;
                case menu_type.select:
                    break;
            }
        }
        /// <summary>
        /// Each option's vertical position is a quarter of ybound below y plus its index times
        /// spacing. Its horizontal position centres its drawn width on xbound. For example, with
        /// xbound 1280, x 0, scaleX 400 and s_scale 1.3, a selected option is 520 wide starting at
        /// 380, and an unselected one is 300 wide starting at 490.
        /// </summary>
        public void Draw(SpriteBatch batch)
        {
            int y_spacing;
            switch (type)
            {
                case menu_type.start:
                    y_spacing = ybound / 4;
                    if (option == start_menu.arcade)
                    {
                        // The start menu's seven cells are read from a two-column sheet of
                        // scaleX-by-scaleY cells in enum order: arcade at (0,0), practice at
                        // (scaleX,0), then down the rows to quit at (0, 3*scaleY). Highlighted and
                        // plain versions share the same height of 0.75 of scaleY.
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y +y_spacing , (int)((scaleX * s_scale)), (int)(scaleY * .75)), new Rectangle(0, 0, scaleX, scaleY), selected_color);
                    }
                    else
                        batch.Draw(label, new Rectangle((int)(xbound/2 - ((scaleX * .75) / 2) + x), y_spacing + y , (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(0, 0, scaleX, scaleY), tint);
                    if (option == start_menu.practice)
                        batch.Draw(label, new Rectangle((int)(xbound/2 - (scaleX * s_scale) / 2 + x), y_spacing + spacing + y, (int)(scaleX * s_scale), (int)(scaleY * .75)), new Rectangle(scaleX, 0, scaleX, scaleY), selected_color);
                    else
                        batch.Draw(label, new Rectangle((int)(xbound/2 - (scaleX * .75) / 2 + x), y_spacing + spacing + y, (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(scaleX, 0, scaleX, scaleY), tint);
                    // With ybound 720 and spacing 50, versus sits at y + 180 + 100 = 280 pixels
                    // below the top.
                    if (option == start_menu.versus)
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y_spacing +y + ((int)(spacing * 2)), (int)(scaleX * s_scale), (int)(scaleY * .75)), new Rectangle(0, scaleY, scaleX, scaleY), selected_color);
                    else
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * 0.75) / 2 + x), y_spacing +  y + ((int)(spacing * 2)), (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(0, scaleY, scaleX, scaleY), tint);
                    if (option == start_menu.tversus)
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y_spacing + y + ((int)(spacing * 3)), (int)(scaleX * s_scale), (int)(scaleY * .75)), new Rectangle(scaleX, scaleY, scaleX, scaleY), selected_color);
                    else
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * .75) / 2 + x), y_spacing + y + (int)(spacing * 3), (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(scaleX, scaleY, scaleX, scaleY), tint);

                    if (option == start_menu.coop)
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y_spacing + y + ((int)(spacing * 4)), (int)(scaleX * s_scale), (int)(scaleY * .75)), new Rectangle(0, scaleY * 2, scaleX, scaleY), selected_color);
                    else
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * .75) / 2 + x), y_spacing + y + (int)(spacing * 4), (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(0, scaleY * 2, scaleX, scaleY), tint);

                    
                    if (option == start_menu.options)
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y_spacing + y + ((int)(spacing * 5)), (int)(scaleX * s_scale), (int)(scaleY * .75)), new Rectangle(scaleX, scaleY * 2, scaleX, scaleY), selected_color);
                    else
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * .75) / 2 + x), y_spacing + y + (int)(spacing * 5), (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(scaleX, scaleY * 2, scaleX, scaleY), tint);

                 
                    if (option == start_menu.quit)
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y_spacing + y + ((int)(spacing * 6)), (int)(scaleX * s_scale), (int)(scaleY * .75)), new Rectangle(0, scaleY * 3, scaleX, scaleY), selected_color);
                    else
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * .75) / 2 + x), y_spacing + y + (int)(spacing * 6), (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(0, scaleY * 3, scaleX, scaleY), tint);

                    break;
                
                case menu_type.pause:
                    // Pause options start four spacings below the quarter-height line, leaving the
                    // area above free.
                    y_spacing = ybound / 4;
                    if (quit)
                    {
                        // While confirming, the cell at (0, scaleY) is drawn as a title in the
                        // plain tint, never highlighted, with yes and no on the two rows below it.
                        batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y + y_spacing + this.spacing * 4, (int)((double)(scaleX * s_scale)), (int)(scaleY * .75)), new Rectangle(0, scaleY, scaleX, scaleY), tint);
                        
                        if (poption == pause_menu.yes)
                            batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y + y_spacing + this.spacing * 5, (int)((double)(scaleX * s_scale)), (int)(scaleY * .75)), new Rectangle(0, scaleY*2, scaleX, scaleY), selected_color);
                        else
                            batch.Draw(label, new Rectangle((int)(xbound / 2 - ((double)(scaleX * .75) / 2) + x), y + y_spacing + this.spacing * 5, (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(0, scaleY *2, scaleX, scaleY), tint);
                        if (poption == pause_menu.no)
                            batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX * s_scale) / 2 + x), y + y_spacing + this.spacing * 6, (int)((double)(scaleX * s_scale)), (int)(scaleY * .75)), new Rectangle(scaleX, scaleY*2, scaleX, scaleY), selected_color);
                        else
                            batch.Draw(label, new Rectangle((int)(xbound / 2 - ((double)(scaleX * .75) / 2) + x), y + y_spacing + this.spacing * 6, (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(scaleX, scaleY*2, scaleX, scaleY), tint);
                        
                    }
                    else
                    {
                        // Outside the confirmation only continue and quit are shown, from the
                        // sheet's fourth row: continue at column 1, quit at column 0.
                        if (poption == pause_menu.cont)
                            batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX*s_scale) / 2 + x), y + y_spacing + this.spacing * 4, (int)(scaleX * s_scale), (int)(scaleY * .75)), new Rectangle(scaleX, scaleY*3, scaleX, scaleY), selected_color);
                        else
                            batch.Draw(label, new Rectangle((int)(xbound / 2 - ((double)(scaleX * .75) / 2) + x), y + y_spacing + this.spacing * 4, (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(scaleX, scaleY*3, scaleX, scaleY), tint);
                        if (poption == pause_menu.quit)
                            batch.Draw(label, new Rectangle((int)(xbound / 2 - (scaleX*s_scale) / 2 + x), y + y_spacing + this.spacing * 5, (int)(scaleX * s_scale), (int)(scaleY * .75)), new Rectangle(0, scaleY*3, scaleX, scaleY), selected_color);
                        else
                            batch.Draw(label, new Rectangle((int)(xbound / 2 - ((double)(scaleX * .75) / 2) + x), y + y_spacing + this.spacing * 5, (int)(scaleX * .75), (int)(scaleY * .75)), new Rectangle(0, scaleY *3, scaleX, scaleY), tint);
                    }
                                       
                    break;
                case menu_type.select:
                    break;
            }
        }
        /// <summary>
        /// Stores the viewport's size as the centring and spacing bounds and its origin as the
        /// offset added to every position, so each menu can sit inside its own viewport.
        /// </summary>
        public void SetBounds(Rectangle view)
        {
            xbound = view.Width;
            ybound = view.Height;
            x = view.X;
            y = view.Y;
        }
    }

    class arcade:menu
    {
        /// <summary>
        /// Adds nothing of its own; the base parameterless constructor leaves bounds at 0 and cells
        /// at 200 by 200.
        /// </summary>
        public arcade()
        {

        }
    }

}
