using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EscapeFromTrashIsland
{
    /// <summary> Defines what's seen within the "adventure" window </summary>
    public partial class MainUserControl : UserControl
    {
        /// <summary> parent object </summary>
        public MainWindow owner;
        /// <summary> Random number generator </summary>
        public Random rnd = new Random();
        /// <summary> Contains the room name and information -- no drawing is done here </summary>
        String szRoomDescription;
        /// <summary> Contains trailing command output -- drawn above the current cursor position </summary>
        String szActionDescription;
        /// <summary> Data structure containing all the places to visit </summary>
        struct place
        {
            /// <summary> Name of place </summary>
            public string name;
            /// <summary> Exits from this place (north, south, east, west, etc) </summary>
            public int[] exit;
            /// <summary> constructor </summary>
            public place(string theName, int north, int south, int east, int west, int up, int down)
            {
                // Exit slots are fixed as 0..5 for North, South, East, West, Up, Down. show_room's
                // direction names, verbs 1 to 6 (through verb - 1) and nouns NORT..DOWN (through
                // noun - NORT) all index this array in that order. An exit of 0 means no way out,
                // which is why place 0 is an empty placeholder that can never be entered.
                exit = new int[6];
                name = theName;
                exit[0] = north;
                exit[1] = south;
                exit[2] = east;
                exit[3] = west;
                exit[4] = up;
                exit[5] = down;
            }
        }
        /// <summary> Array of all places to visit </summary>
        place[] p;

        /// <summary> Object within adventure </summary>
        struct adventure_object
        {
            /// <summary> Name of object in adventure </summary>
            public string name;
            /// <summary> Current location of object in adventure </summary>
            public int room; // or "abode" where appropriate.

            /// <summary>
            /// Room values are indexes into p, with two exceptions the code relies on. 0 means the
            /// object is out of play: not yet found, used up or destroyed. 18, one past the last
            /// place, means the player is carrying it. No place has index 18, so carried objects
            /// match no room the player can walk to.
            /// </summary>
            public adventure_object(string theName, int startingRoom)
            {
                name = theName;
                room = startingRoom;
            }
        }

        /// <summary> Array of all objects within the adventure </summary>
        adventure_object[] ob;
        /// <summary> Where we start this graphic adventure </summary>
        int cp = 1; // "current place"

        /// <summary> Keep track of whether or not we've oiled the bamboo bars </summary>
        bool oiledBars = false;

        /// <summary> When we process user input, this string contains the verb </summary>
        string verb_str;
        /// <summary> When we process user input, this string contains the noun </summary>
        string noun_str;

        /// <summary> Constructor to initialize member variables </summary>
        public MainUserControl()
        {
            InitializeComponent();
            initialize_game();
            // This must follow initialize_game, since it reads p[cp] and ob.
            show_room(); // generate room description here once
            // This is assigned, not appended, after show_room, so anything show_room added is
            // discarded. At start the player is in place 1 and the savage in 15, so nothing is
            // lost.
            szActionDescription = "This is the last part of (what used to be) the Trash Island trilogy.\n" +
                "The savages on the island have discovered your ransacking, and have taken you\n" +
                "to their \"prison\".  They moved your speedboat to another part of the island,\n" +
                "but didn't take the trash because it was completely worthless to them.  You\n" +
                "have very little chance to escape, but I know you can do it.\n" +
                "- I know the verbs INSERT, SHAKE, and WRAP. -\n";
            // Make the text box the focused element so the user can just start typing without clicking it
            textBox1.Focus();
        }

        /// <summary>
        /// Everything except the text box is drawn here from the two description strings.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            DrawContents(drawingContext);
        }

        /// <summary> Keeps the string containing the action within 2048 characters </summary>
        private void trim_action_text()
        {
            // Whole lines are dropped from the front until the text fits in 2048 characters. At
            // 2100 characters with a 60-character first line, one pass leaves 2040. Text with no
            // newline left is kept as is, even if longer.
            while (szActionDescription.Length > 2048)
            {
                int i = szActionDescription.IndexOf('\n');
                if (i == -1) return; // just in case.
                szActionDescription = szActionDescription.Substring(i + 1);
            }
        }

        /// <summary> Set up the entire adventure </summary>
        void initialize_game()
        {
            /* Define all the places to move to. "p0" is mandatory as well */
            p = new place[]{
  /* Name:                                                      n  s  e  w  u  d */
  new place("",                                                 0, 0, 0, 0, 0, 0), // 0
  new place("You are in a cell in a cave",                      0, 0, 0, 0, 0, 2), // 1
  new place("You are in your posessions room",                  0, 0, 0, 0, 1, 0), // 2
  new place("You are in a \"T\" intersection",                   0, 1, 5, 4, 0, 0), // 3
  new place("You are in the weapons room in the cave",          0, 0, 3, 0, 0, 6), // 4
  new place("You are in a caved-in room",                       0, 0, 0, 3, 0, 11),// 5
  new place("You are in an art museum for prisoners",           0, 0, 0, 0, 4, 0), // 6
  new place("You are in a large cavern",                        0, 0, 8, 9, 0, 5), // 7
  new place("You are in a cul-de-sac",                          0, 0, 0, 7, 0, 0), // 8
  new place("You are in an east-west hallway",                  0, 0, 7, 10,0, 0), // 9
  new place("You are in a dead end",                            0, 0, 9, 0, 0, 0), // 10
  new place("You are in a glow-in-the-dark room",               0, 0, 0, 0, 5, 0), // 11
  new place("You're on the top of a hill",                      0, 0, 0, 13,0,10), // 12
  new place("You're at the bottom of the hill",                 14,0, 0, 0, 12,0), // 13
  new place("You are in an abandoned oil field",                0, 13,15, 0, 0, 0), // 14
  new place("You are in a guard forest",                        0, 0, 16, 14,0, 0), // 15
  new place("You are on a barren and rocky beach",              0, 0, 0, 15, 0, 0), // 16
  new place("You are in your old speedboat",                    0, 0, 0, 16, 0, 0), // 17
};

            /* Define all the objects to find */
            /* there must be at least nine   */
            ob = new adventure_object[]
{
  new adventure_object("",                   0), // 0
  new adventure_object("Shovel",             2), // 1
  new adventure_object("Skeleton key",       2), // 2
  new adventure_object("Puddle of crude oil",0), // 3
  new adventure_object("Locked bamboo bars", 1), // 4
  new adventure_object("Open bamboo bars",   0), // 5
  new adventure_object("Spear",              4), // 6
  new adventure_object("Foreign painting",   6), // 7
  new adventure_object("Stone pick",         0), // 8
  new adventure_object("Cave-in in ceiling", 5), // 9
  new adventure_object("120-volt battery",  11), // 10
  new adventure_object("Hole in the ceiling",0), // 11
  new adventure_object("Pile of dirt",       0), // 12
  new adventure_object("Flash powder",       6), // 13
  new adventure_object("Red treated paper",  7), // 14
  new adventure_object("Piece of string",    8), // 15
  new adventure_object("Steel wool",         0), // 16
  new adventure_object("Stick of artificial TNT",0),// 17
  new adventure_object("TNT with fuse",      0), // 18
  new adventure_object("Churn with heating elements",9),// 19
  new adventure_object("Powered-up churn",   0), // 20
  new adventure_object("Churn of gasoline",  0), // 21
  new adventure_object("Deadly savage warrior",15),// 22
  new adventure_object("Dead savage",        0), // 23
  new adventure_object("* All trash *",       17),// 24
  new adventure_object("Empty outboard motor",17),// 25
  new adventure_object("Filled outboard motor",0),// 26
  new adventure_object("Speedboat",          16),// 27
};
        }

        /// <summary> Prepare a description of the current room, including the name, any
        /// objects therein, and the obvious exits </summary>
        void show_room()
        {
            // These names follow the exit slot order in place.
            string[] direcs = { "North", "South", "East", "West", "Up", "Down" };

            /* Tell about the myriad contents of the current place */
            /* Show the current place's description */
            szRoomDescription = p[cp].name + ".";
            // first records whether a header has been written; it is reset below for the exits
            // header.
            bool first = false;
            int xOffset = 0;
            int OBJNAMELEN = 77;
            for (int counter = 1; counter < ob.Length; counter++)
            {
                if (ob[counter].room == cp) // is object here?
                {
                    if (!first)
                    {
                        szRoomDescription += ("  Visible items:\n\n");
                        first = true;
                    }
                    // Wraps before an item when the line so far plus its name would pass 77
                    // characters; each item adds its length plus 3 for ".  ". At offset 70,
                    // "Spear" (5) fits at 75, but "Foreign painting" (16) would reach 86 and
                    // starts a new line.
                    if ((ob[counter].name.Length + xOffset) > OBJNAMELEN)
                    {
                        szRoomDescription += "\n";
                        xOffset = 0;
                    }
                    szRoomDescription += (ob[counter].name + ".  ");
                    xOffset += ob[counter].name.Length + 3;
                }
            }
            /* Next, tell the player that the only ways out are ways out */
            first = false;
            for (int counter = 0; counter <= 5; counter++)
            {
                if (p[cp].exit[counter] != 0) // can you go that way?
                {
                    if (!first)
                    {
                        szRoomDescription += ("\n\nObvious exits:");
                        first = true;
                    }
                    szRoomDescription += (" " + direcs[counter]);
                }
            }

            // finally check to see if a savage killed us.
            if (ob[22].room == cp)
            {
                szActionDescription += "The savage lunges with its spear!\n";
                // Next(1, 4) returns 1, 2 or 3, so the savage hits only on a 1, one chance in
                // three. show_room runs after every command, so each command in the savage's place
                // draws another lunge, including the move into it.
                if (rnd.Next(1, 4) > 1) // two in three chance of missing us
                {
                    szActionDescription += "It missed you completely!\n";
                } else
                {
                    szActionDescription += "It gets you!\n";
                    adventure_over();
                }
            }
        }

        void DrawContents(DrawingContext dc)
        {
            // This is the text box's top-left in this control's coordinates; it places both the
            // action text and the prompt.
            Point textboxpos = textBox1.TranslatePoint(new Point(0, 0), this);

            FormattedText todraw = new FormattedText(szActionDescription,
                System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight,
                new Typeface("Verdana"), 12, Brushes.Black);

            // The action text is anchored by its bottom edge, 5 pixels above the text box, so new
            // lines push older ones upward toward the header.
            dc.DrawText(todraw, new Point(5, textboxpos.Y - todraw.Height - 5));

            todraw = new FormattedText(szRoomDescription,
                System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight,
                new Typeface("Verdana"), 12, Brushes.Black);

            // This white band hides older action lines that have grown upward behind the header.
            // It must be drawn after the action text and before the room description.
            dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, 2000, todraw.Height + 12));

            dc.DrawText(todraw, new Point(5, 5));
            dc.DrawLine(new Pen(Brushes.Black, 1), new Point(0, todraw.Height + 10), new Point(2000, todraw.Height + 10));

            // The prompt disappears with the text box once adventure_over hides it.
            if (textBox1.Visibility == Visibility.Visible)
            {
                todraw = new FormattedText("  ------> What now? ",
                    System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight,
                    new Typeface("Verdana"), 12, Brushes.Black);

                dc.DrawText(todraw, new Point(5, textboxpos.Y + 4));
            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Keyboard event handler for unformatting RTB
                String stringRead = textBox1.Text;
                int verb;
                MainUserControl.NounType noun;
                if (input_command(stringRead, out verb, out noun))
                {
                    do_command(verb, noun);
                }
                // The box is cleared whether or not the command was understood.
                textBox1.Text = String.Empty;
                trim_action_text();
                // OnRender draws all the text, so the control must be invalidated for new output
                // to appear.
                this.InvalidateVisual();
            }
        }

        /// <summary> Get user input and turn in into verb and noun </summary>
        /// <param name="szCommand">string from the textbox</param>
        /// <param name="verb">filled in if method returns true</param>
        /// <param name="noun">filled in if method returns true</param>
        /// <returns>true on success, false on failure</returns>
        bool input_command(String szCommand, out int verb, out NounType noun)
        {
            /* Get verb and noun (noun can be empty string); numeric in noun is significant. */
            string[] verb_list = {"", "N", "S", "E", "W", "U", "D", "GO", ".", "GET", // note: first char was zero
  "TAKE", "PUT", "DROP", "I", "INVE", "L", "LOOK", "EXAM", "THRO",
  "DIG", "OPEN", "UNLO", "SHAK", "RUB", "INSE", "POWE", "REPL",
  "WRAP", "PICK", "ON", "CHUR", "STAR", "HELP", "QUIT", "SCOR",
  "OIL", "BREA", "SMAS", "KILL", "FILL", "GAS", "REMO"};
            int i, j, k;
            string chkv, chkn;
            string[] noun_list = {
  "", "SHOV", "KEY", "CRUD", "OIL", "BAMB", "BARS", "SPEA", "PICT", "PAIN",
  "STON", "PICK", "CAVE", "BATT", "HOLE", "DIRT", "FLAS", "POWD", "PAPE", "STRI",
  "STEE", "WOOL", "STIC", "TNT", "CHUR", "SAVA", "WARR", "TRAS", "OUTB", "MOTO",
  "BOAT", "NORT", "SOUT", "EAST", "WEST", "UP", "DOWN"};

            verb = 0;
            noun = NounType.none;

            verb_str = String.Empty;
            noun_str = String.Empty;

            // The command is echoed before parsing, so even rejected input shows in the log above
            // its error message.
            szActionDescription += "  ------> What now? " + szCommand + "\n"; // log the command

            // The verb is everything up to the first space; with a leading space i stays 0 and the
            // verb is empty.
            for (i = 0; (i < szCommand.Length) && (szCommand[i] != ' '); i++) ;
            verb_str = szCommand.Substring(0, i);
            // The noun is parsed only when the verb word is shorter than 30 characters; a longer
            // first word leaves noun_str empty.
            if (i < 30)
            {
                for (j = i; (j < szCommand.Length) && (szCommand[j] == ' '); j++) ;
                if (j < szCommand.Length)
                {
                    // The noun is the whole remainder, later words included. Only its first four
                    // characters are compared, so "PAPER" becomes "PAPE" but "RED PAPER" becomes
                    // "RED " and matches nothing.
                    noun_str = szCommand.Substring(j);
                }
            }
            /* Interpret verb as one of the entries in verb_list */

            chkv = verb_str;
            // Only the first four characters count, so "INVENTORY" matches "INVE" and "EXAMINE"
            // matches "EXAM". "NORTH" becomes "NORT", which is not a verb, so only "N" or "GO
            // NORTH" moves north.
            if (chkv.Length > 4) { chkv = chkv.Substring(0, 4); } // truncate similar to original C version.
            chkv = chkv.ToUpper(); // Make Suree that a match is found
            // Starting at 1 keeps an empty verb from matching the "" placeholder, so blank input
            // or a leading space falls through to the "don't know how to" message.
            for (i = 1; (i < verb_list.Length) && (chkv != verb_list[i]); i++) ;
            if (i < verb_list.Length) // found?
            {
                // do_command switches on this index, so inserting or reordering verb_list entries
                // shifts every case after it.
                verb = i; // (Verb positions match between the two arrays)
            }
            else
            {
                szActionDescription += "I don't know how to \"" + verb_str + "\" something.\n";
                return false;
            }

            // Interpret noun as SHOV|KEY|CRUD|OIL|BAMB|BARS|SPEA|PICT|PAIN
            if (noun_str != string.Empty)
            {
                chkn = noun_str;
                if (chkn.Length > 4) { chkn = chkn.Substring(0, 4); } // truncate similar to original C version.
                chkn = chkn.ToUpper(); // Make Suree that a match is found
                // This relies on noun_list having one entry per NounType value up to last: 37
                // entries, none through DOWN. A noun added to one list but not the other misaligns
                // every noun after it.
                for (k = (int)NounType.none + 1; (k < (int)NounType.last) && (chkn != noun_list[k]); k++) { }
                if (k < (int)NounType.last) // found?
                {
                    noun = (NounType)k; // (Noun positions match between the two arrays)
                }
                else
                {
                    szActionDescription += "I don't know what \"" + noun_str + "\" is.\n";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The order must match noun_list in input_command, because the parsed index is cast
        /// straight to this type. NORT..DOWN must also stay in exit order, because verb_go
        /// subtracts NORT to get the exit slot: EAST - NORT = 33 - 31 = 2.
        /// </summary>
        enum NounType
        {
            // SHOV|KEY|CRUD|OIL|BAMB|BARS|SPEA|PICT|PAIN
            // STON|PICK|CAVE|BATT|HOLE|DIRT|FLAS|POWD|PAPE|STRI
            // STEE|WOOL|STIC|TNT|CHUR|SAVA|WARR|TRAS|OUTB|MOTO
            // BOAT|NORT|SOUT|EAST|WEST|UP|DOWN|
            none = 0, SHOV=1, KEY, CRUD, OIL, BAMB, BARS, SPEA, PICT, PAIN,
            STON, PICK, CAVE, BATT, HOLE, DIRT, FLAS, POWD, PAPE, STRI,
            STEE, WOOL, STIC, TNT, CHUR, SAVA, WARR, TRAS, OUTB, MOTO,
            BOAT, NORT, SOUT, EAST, WEST, UP, DOWN,
            last
        };

        /// <summary> Based on user input, call the appropriate method to do what 
        /// the user wants to do </summary>
        /// <param name="verb">verb that the user typed in </param>
        /// <param name="noun">noun that the user typed in (can be NounType.none) </param>
        void do_command(int verb, NounType noun)
        {
            switch (verb)
            {
                case 1: // north
                case 2: // south
                case 3: // east
                case 4: // west
                case 5: // up
                case 6: // down
                    move_dir(verb - 1);
                    break;
                case 7: // go
                    verb_go(noun);
                    break;
                case 8: // .
                case 9: // get
                case 10: // take
                    verb_take(noun);
                    break;
                case 11: // put
                case 12: // drop
                    verb_drop(noun);
                    break;
                case 13: // i
                case 14: // inventory
                    verb_inventory();
                    break;
                case 15: // l
                case 16: // look
                case 17: // exam
                    verb_look(noun);
                    break;
                case 18: // threw
                    verb_throw(noun);
                    break;
                case 19: // dig
                    verb_dig(noun);
                    break;
                case 20: // open
                case 21: // unlock
                    verb_open(noun);
                    break;
                case 22: // shake
                    verb_shake(noun);
                    break;
                case 23: // rub
                    verb_rub(noun);
                    break;
                case 24: // insert
                    verb_insert(noun);
                    break;
                case 25: // power
                case 26: // replace
                    verb_power(noun);
                    break;
                case 27: // wrap
                    verb_wrap();
                    break;
                case 28: // pick
                    verb_pick(noun);
                    break;
                case 29: // on
                case 30: // churn
                    verb_churn();
                    break;
                case 31: // start
                    verb_start(noun);
                    break;
                case 32: // help
                    verb_help();
                    break;
                case 33: // quit
                    adventure_over();
                    break;
                case 34: // score
                    verb_score();
                    break;
                case 35: // oil
                    verb_oil(noun);
                    break;
                case 36: // break
                case 37: // smash
                    verb_break();
                    break;
                case 38: // kill
                    verb_kill();
                    break;
                case 39: // fill
                case 40: // gas
                    verb_fill();
                    break;
                case 41: // remove
                    verb_remove(noun);
                    break;
            }

            show_room(); // regenerate room description
        }

        /// <summary> Answer to the verb that was unrecognized </summary>
        void verb_what()
        {
            szActionDescription += verb_str + " what?\n";
        }
        /// <summary> Move in the specified direction given the index into the 
        /// p[].exit[] array.</summary>
        /// <param name="direc">0..5 for NSEWUD</param>
        void move_dir(int direc)
        {
            if (p[cp].exit[direc] == 0) // if you can't go in that direction
            {
                szActionDescription += ("There is no way to go that direction.\n");
            }
            else
            {
                // Only eastward moves are blocked; the player can still leave the savage by any
                // other exit.
                if (ob[22].room == cp) // savage is here
                    if (direc == 2) // east
                    {
                        szActionDescription += "The savage will not let you pass!\n";
                        return;
                    }
                cp = p[cp].exit[direc];
                szActionDescription += ("Ok\n");
            }
        }
        /// <summary> Handle GO noun command </summary>
        /// <param name="noun">user input</param>
        void verb_go(NounType noun)
        {
            switch (noun)
            {
                case NounType.none: // ""
                    verb_what();
                    break;
                case NounType.BAMB:
                case NounType.BARS:  // always bamboo
                    if (ob[4].room == cp)
                    {
                        szActionDescription += "They are locked closed.\n";
                    }
                    else if (ob[5].room != cp)
                    {
                        szActionDescription += "You don't see them here.\n";
                    }
                    else
                    {
                        szActionDescription += "Ok\n";
                        // Through the open bars to the "T" intersection. Place 1's only exit is
                        // Down, so this is the only way out of the cell.
                        cp = 3;
                    }
                    break;
                case NounType.HOLE:
                    // GO HOLE stays blocked until digging the hole has brought the dirt into play,
                    // moving object 12 off room 0.
                    if (ob[11].room != cp)
                    {
                        szActionDescription += "You don't see it here.\n";
                    }
                    else if (ob[12].room == 0)
                    {
                        szActionDescription += "There is something blocking your path.\n";
                    }
                    else
                    {
                        szActionDescription += "Ok\n";
                        cp = 7;
                    }
                    break;
                case NounType.BOAT:
                    if (ob[27].room != cp)
                    {
                        szActionDescription += "You don't see it here.\n";
                    }
                    else
                    {
                        szActionDescription += "Ok\n";
                        cp = 17;
                    }
                    break;
                case NounType.NORT:
                case NounType.SOUT:
                case NounType.EAST:
                case NounType.WEST:
                case NounType.UP:
                case NounType.DOWN:
                    move_dir((int)noun - (int)NounType.NORT);
                    break;

                default:
                    szActionDescription += "You can't go to a " + noun_str + ".\n";
                    break;
            }
        }
        /// <summary> Maps user input noun to an adventure object id </summary>
        /// <param name="noun">user input</param>
        /// <param name="room">current adventure place</param>
        /// <returns>ids correspond to index into ob[] array, 0 if unknown</returns>
        int MapNounToObject(NounType noun, int room)
        {
            switch (noun)
            {
                case NounType.SHOV:
                    return 1;
                case NounType.KEY:
                    return 2;
                case NounType.CRUD:
                case NounType.OIL:
                    return 3; // pool of xicked oil
                case NounType.BAMB:
                case NounType.BARS:
                    // For nouns naming several objects, the variant found in the given room wins;
                    // callers pass cp when taking and 18 when dropping. If no variant is there,
                    // the base object is returned and the caller's room check reports it missing.
                    if (ob[5].room == room)
                        return 5;
                    return 4;
                case NounType.SPEA:
                    return 6;
                case NounType.PICT:
                case NounType.PAIN:
                    return 7;
                case NounType.STON:
                case NounType.PICK:
                    return 8;
                case NounType.CAVE:
                    return 9;
                case NounType.BATT:
                    return 10;
                case NounType.HOLE:
                    return 11;
                case NounType.DIRT:
                    return 12;
                case NounType.FLAS:
                case NounType.POWD:
                    return 13;
                case NounType.PAPE:
                    return 14;
                case NounType.STRI:
                    return 15;
                case NounType.STEE:
                case NounType.WOOL:
                    return 16;
                case NounType.STIC:
                    return 17;
                case NounType.TNT:
                    if (ob[18].room == room)
                        return 18;
                    return 17;
                case NounType.CHUR:
                    if (ob[21].room == room)
                        return 21; // churn of gasoline can be in either room
                    if (ob[20].room == room)
                        return 20; // powered-up churn

                    return 19;
                case NounType.SAVA:
                    if (ob[23].room == room)
                        return 23;
                    return 22; // live warrior
                case NounType.WARR:
                    return 22;
                case NounType.TRAS:
                    return 24;
                case NounType.OUTB:
                case NounType.MOTO:
                    if (ob[26].room == room)
                        return 26;
                    return 25;
                case NounType.BOAT:
                    return 27;
                default:
                    // Object 0 is the empty placeholder and sits at room 0, so callers comparing
                    // its room with cp or 18 report it missing.
                    return 0;
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        /// <param name="noun">user input</param>
        void verb_take(NounType noun)
        {
            if (noun == NounType.none) // no noun found
            {
                verb_what();
                return;
            }

            switch (noun)
            {
                case NounType.BAMB:
                case NounType.BARS:
                case NounType.PICT:
                case NounType.PAIN:
                case NounType.CAVE:
                case NounType.HOLE:
                case NounType.DIRT:
                case NounType.SAVA:
                case NounType.WARR:
                case NounType.BOAT:
                    szActionDescription += "It's beyond your power to do that.\n";
                    return;
                case NounType.NORT:
                case NounType.SOUT:
                case NounType.EAST:
                case NounType.WEST:
                case NounType.UP:
                    szActionDescription += "I don't get it.\n";
                    return;
                case NounType.DOWN:
                    szActionDescription += "... and boogie!\n";
                    return;
            }

            int numCarrying = 0;
            for (int counter = 1; counter < ob.Length; counter++)
            {
                if (ob[counter].room == 18)
                {
                    numCarrying++;
                }
            }

            // This is checked before the object is looked up. With 7 objects already carried every
            // take is refused, so at most 7 can be held.
            if (numCarrying > 6)
            {
                szActionDescription += "You are currently holding too much. Try: TAKE INVENTORY\n";
                return;
            }

            int idNounToTake = MapNounToObject(noun, cp);
            if (ob[idNounToTake].room != cp) // not in this room
                szActionDescription += "You don't see it here.\n";
            else
            {
                szActionDescription += "Ok\n";
                ob[idNounToTake].room = 18; // you are carrying it!
            }
        }

        /// <summary> Tells what the user is carrying </summary>
        void verb_inventory()
        {
            szActionDescription += "You are currently holding the following:\n";
            bool first = false;
            int xOffset = 0;
            const int OBJNAMELEN = 77;
            for (int counter = 0; counter < ob.Length; counter++)
            {
                if (ob[counter].room == 18) // are we carrying it?
                {
                    first = true;
                    if ((ob[counter].name.Length + xOffset) > OBJNAMELEN)
                    {
                        szActionDescription += "\n";
                        xOffset = 0;
                    }
                    szActionDescription += (ob[counter].name + ".  ");
                    xOffset += ob[counter].name.Length + 3;
                }
            }
            if (!first)
            {
                szActionDescription += ("Nothing at all");
            }
            szActionDescription += ("\n");
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_drop(NounType noun)
        {
            if (noun == NounType.none) // no noun found
            {
                verb_what();
                return;
            }

            switch (noun)
            {
                case NounType.NORT:
                case NounType.SOUT:
                case NounType.EAST:
                case NounType.WEST:
                case NounType.UP:
                    szActionDescription += ("I don't get it.\n");
                    return;
                case NounType.DOWN:
                    // Only the exact word "PUT" gets this reply. "DROP DOWN", and THROW DOWN,
                    // which falls through to verb_drop, get the other one.
                    if (verb_str.ToUpper() == "PUT")
                    { szActionDescription += "You're ugly and your mother dresses you funny.\n"; }
                    else
                    { szActionDescription += "You flatten yourself against the ground, then get back up, embarrassed.\n"; }
                    return;
            }

            // Resolving against 18 picks whichever variant is carried, e.g. the filled motor over
            // the empty one.
            int idNoun = MapNounToObject(noun, 18);
            if (ob[idNoun].room != 18)
                szActionDescription += "You don't have it.\n";
            else {
                szActionDescription += "Ok\n";
                ob[idNoun].room = cp;
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_look(NounType noun)
        {
            switch (noun)
            {
                case NounType.BAMB:
                case NounType.BARS:
                    if (ob[5].room == cp) // are they open?
                        szActionDescription += "You see nothing special.\n";
                    else if (ob[4].room != cp) // are they here?
                        szActionDescription += "You don't see them here.\n";
                    else if (!oiledBars) // have we oiled them yet?
                        szActionDescription += "Their hinges are jammed tight.\n";
                    else
                        szActionDescription += "You see nothing special.\n";
                    break;
                case NounType.PICT:
                case NounType.PAIN:
                    if (ob[7].room != cp)
                        szActionDescription += "You don't see it here.\n";
                    else
                    {
                        szActionDescription += "It is a picture of tools.\n";
                        if (ob[8].room == 0)
                            szActionDescription += "One of them appears loose.\n";
                    }
                    break;
                case NounType.HOLE:
                    if (ob[11].room != cp)
                        szActionDescription += "You don't see it here.\n";
                    else if (ob[12].room != 0) // if dirt was removed to reveal object
                        szActionDescription += "You see nothing special.\n";
                    else
                        szActionDescription += "There is something dirty plugging it up.\n";
                    break;
                case NounType.DIRT:
                    if (ob[12].room != cp)
                        szActionDescription += "You don't see it here.\n";
                    else if (ob[13].room != 0) // if something was found
                        szActionDescription += "You see nothing special.\n";
                    else
                        szActionDescription += "There is something *else* inside the dirt!\n";
                    break;
                case NounType.STRI:  // you need to see it while carrying it
                    if (ob[15].room != 18)
                        szActionDescription += "You aren't carrying it.\n";
                    else
                        szActionDescription += "It appears to be coated with fast-burning mercury sulphide.\n";
                    break;
                default:
                    szActionDescription += "You see nothing special.\n";
                    break;
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_throw(NounType noun)
        {
            // Anything other than throwing UP, or throwing a carried spear at a savage who is
            // present, is handled as a drop.
            if (noun == NounType.UP)
                szActionDescription += "Barf!\n"; // "when thrown upwards"
            else if (noun == NounType.SPEA &&
                    ob[6].room == 18 && // trying to toss spear (we must be carrying it)
                    ob[22].room == cp) // and savage is here?
            {
                ob[6].room = cp; // drop the spear that flys past his head
                // Next(1, 3) returns 1 or 2, an even chance of a miss. The spear has already
                // landed in the room either way and can be taken again.
                if (rnd.Next(1, 3) == 1) //= 50%
                {
                    szActionDescription += "It missed him completely!\n";
                } else
                {
                    // 50% chance of killing the savage
                    szActionDescription += "It got him!\n";
                    // The live warrior leaves play and the dead one takes its place. This lifts
                    // both the eastward block in move_dir and the lunges in show_room.
                    ob[22].room = 0;
                    ob[23].room = cp;
                }
            }
            else
                verb_drop(noun); 
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_dig(NounType noun)
        {
            // The shovel must be carried for every form of DIG, and this is checked before the
            // noun.
            if (ob[1].room != 18)
            {
                szActionDescription += "You have nothing to dig with.\n";
            }
            else if (noun == NounType.HOLE)
            {
                if (ob[11].room != cp)
                    szActionDescription += "You don't see it here.\n";
                else if (ob[12].room != 0)
                    szActionDescription += "You found nothing.\n";
                else
                {
                    szActionDescription += "Something fell out.\n";
                    // Digging the hole brings the dirt into play, which is what opens GO HOLE.
                    ob[12].room = cp;
                }
            }
            else if (noun == NounType.DIRT)
            {
                if (ob[12].room != cp)
                    szActionDescription += "You don't see it here.\n";
                else if (ob[13].room != 0)
                    szActionDescription += "You found nothing.\n";
                else
                {
                    szActionDescription += "You found something.\n";
                    // The flash powder appears here only while it is at room 0. It starts in place
                    // 6, so this branch is reached only after RUB or WRAP has taken it out of
                    // play.
                    ob[13].room = cp;
                }
            }
            else if (noun != NounType.none)
                szActionDescription += "You can't dig a " + noun_str + ".  No matter how hep it is, daddy-o.\n";
            else if ((cp == 2 || cp == 14) && ob[3].room == 0)
            {
                szActionDescription += "You found something.\n";
                // OIL and CHURN return the crude oil to room 0, so digging with no noun in place 2
                // or 14 can turn it up again.
                ob[3].room = cp;
            }
            else if (cp == 8 && ob[16].room == 0)
            {
                szActionDescription += "You found something.\n";
                // Nothing shown returns the steel wool to room 0, so this finds it once.
                ob[16].room = cp;
            }
            else
                szActionDescription += "You found nothing.\n";
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_open(NounType noun)
        {
            if (noun == NounType.none) // no noun found
            {
                verb_what();
                return;
            }

            switch (noun)
            {
                case NounType.BAMB:
                case NounType.BARS:
                    // The checks run as key, already open, present, oiled; the key alone opens
                    // nothing until OIL BARS has set oiledBars.
                    if (ob[2].room != 18)
                        szActionDescription += "You have no key!\n";
                    else if (ob[5].room == cp)
                        szActionDescription += "They already are.\n";
                    else if (ob[4].room != cp)
                        szActionDescription += "You don't see them here.\n";
                    else if (!oiledBars)
                        szActionDescription += "They refuse to " + verb_str + ".\n";
                    else
                    {
                        szActionDescription += "Ok\n";
                        // The locked bars leave play and the open bars take their place; GO and
                        // LOOK test object 5 to tell which state holds.
                        ob[4].room = 0; // "locked closed"
                        ob[5].room = cp; // "open"
                    }
                    break;
                default:
                    szActionDescription += "I don't know how to open or close such a thing.\n";
                    break;
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_shake(NounType noun)
        {
            if (noun == NounType.none)
                verb_what();
            else if (noun != NounType.PICT && noun != NounType.PAIN)
                szActionDescription += "Nothing happens.\n";
            else if (ob[7].room != cp && ob[7].room != 18)
                szActionDescription += "You don't see it here.\n";
            else if (ob[8].room != 0)
                szActionDescription += "Nothing happens.\n";
            else
            {
                szActionDescription += "Something fell to the floor.\n";
                ob[8].room = cp;
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_rub(NounType noun)
        {
            if (noun == NounType.none)
                verb_what();
            else if (noun != NounType.STEE && noun != NounType.WOOL)
                szActionDescription += "Nothing happens.\n";
            else if (ob[16].room != 18)
                szActionDescription += "You don't have any.\n";
            else {
                WithWhatPrompt dlg = new WithWhatPrompt();
                dlg.PromptText = "Against what?";
                dlg.ShowDialog();

                string response = dlg.Response.ToUpper(); // capitlize just in case
                if (response.Length > 4) { response = response.Substring(0, 4); } // truncate similar to original C version  - which can only read 4 bytes at a time

                if (response != "BATT")
                    szActionDescription += "Nothing happens.\n";
                else if (ob[10].room != 18)
                    szActionDescription += "You aren't holding it.\n";
                else
                {
                    // results
                    szActionDescription += "Spark!\n";
                    // Order matters here. Flash powder nearby burns harmlessly and ends the rub,
                    // so TNT present at the same time is not set off.
                    if (ob[13].room == cp || ob[13].room == 18) // flash was here or being carried
                    {
                        szActionDescription += "Whooosh!\n";
                        ob[13].room = 0; // burned up
                    }
                    else if (ob[17].room == cp || ob[17].room == 18 || ob[18].room == 18)
                    {
                        // Any unfused stick here or in hand, or fused TNT in hand, kills the
                        // player.
                        szActionDescription += "BOOM!  You were standing too close to the explosion!  Bye-bye!\n";
                        adventure_over();
                    }
                    else if (ob[18].room == cp) // set off TNT
                    {
                        szActionDescription += "BOOM!\n";
                        ob[18].room = 0; // and vaporize it
                        if (cp == 10) // created a hole in the roof!
                        {
                            szActionDescription += "There is now a hole in the roof.\n";
                            // This is the only change made to the map at run time, which is why
                            // verb_save stores p[10].exit[4]. Place 10 then leads up to the
                            // hilltop, place 12.
                            p[10].exit[4] = 12;
                        }
                    }
                }
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_insert(NounType noun)
        {
            // Anything but the string is treated as POWER, so INSERT BATTERY works like POWER
            // CHURN.
            if (noun != NounType.STRI)
                verb_power(noun);
            else if (ob[15].room != 18)
                szActionDescription += "You don't have any.\n";
            else
            {
                if (ob[17].room != cp && ob[17].room != 18)
                {
                    szActionDescription += "You don't see where.\n";
                }
                else
                {
                    szActionDescription += "Ok\n";
                    // The fused TNT takes the stick's place, in the room or in hand, and the
                    // string is used up.
                    ob[18].room = ob[17].room;
                    ob[17].room = 0;
                    ob[15].room = 0; // but it's used for fuse
                }
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_power(NounType noun)
        {
            if (noun == NounType.none)
                verb_what();
            else if (noun != NounType.CHUR && noun != NounType.BATT)
                szActionDescription += "You can't " + verb_str + " a " + noun_str + ".\n";
            else if (ob[10].room != 18)
                szActionDescription += "You don't have any power.\n";
            else if (ob[19].room != cp && ob[19].room != 18)
                szActionDescription += "I don't see where.\n";
            else
            {
                szActionDescription += "Ok\n";
                // The powered churn appears wherever the plain one was, in the room or in hand,
                // and the battery leaves play; REMOVE BATTERY reverses this.
                ob[20].room = ob[19].room; // powered-up churn
                ob[19].room = 0;
                ob[10].room = 0; // power is used up
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_wrap()
        {
            if (ob[14].room != 18 && ob[14].room != cp)
                szActionDescription += "You have nothing to wrap with.\n";
            else if (ob[13].room != 18 && ob[13].room != cp)
                szActionDescription += "Sorry, but something is missing.\n";
            else
            {
                szActionDescription += "Ok\n";
                // The stick is always placed in the current room, even when the paper and powder
                // were carried.
                ob[17].room = cp; // ok so we were *carrying* flash powder -
                ob[13].room = 0; // but we broke it, and now it's gone
                ob[14].room = 0; // and so is our cigarette paper, used for fuse
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_pick(NounType noun)
        {
            if (ob[8].room != 18)
                szActionDescription += "You don't have a pick.\n";
            else if (noun != NounType.CAVE)
                szActionDescription += "You found nothing.\n";
            else if (ob[9].room != cp)
                szActionDescription += "You don't see it here.\n";
            else
            {
                szActionDescription += "Crumble!\n";
                ob[9].room = 0; // remove cave-in from the ceiling
                ob[11].room = cp; // reveal hole in ceiling
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_churn() // powered-up at the moment?
        {
            // The tests run in this order: plain churn carried, then gasoline churn carried
            // (churning again is fatal), then powered churn together with crude oil.
            if (ob[19].room == 18)
                szActionDescription += "It has no power supply for the heating elements!\n";
            else if (ob[21].room == 18)
            {
                szActionDescription += "You've overchurned!  It explodes in your face!\n";
                adventure_over();
            }
            else if (ob[20].room != 18)
                szActionDescription += "You aren't holding the churn.\n";
            else if (ob[3].room != 18)
                szActionDescription += "You have nothing to churn in it.\n";
            else
            {
                szActionDescription += "Churn!\n";
                ob[20].room = 0; // lost the churn we were holding
                ob[21].room = 18; // got a churn of gasoline now.
                ob[3].room = 0; // used up the crude
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_start(NounType noun)
        {
            if (noun == NounType.none)
                verb_what();
            else if (noun == NounType.CHUR)
                verb_churn();
            else if (noun != NounType.OUTB && noun != NounType.MOTO)
                szActionDescription += "No starter there, dummy.\n";
            else if (ob[25].room == cp) // if empty outboard motor here...
                szActionDescription += "It has no fuel!\n";
            else if (ob[26].room != cp)
                szActionDescription += "You don't see it here.\n";
            else
            {
                szActionDescription += "Brrrr!\n";
                // Starting the motor always burns its fuel and leaves it empty, but only place 17
                // ends the game; elsewhere it must be filled again.
                ob[26].room = 0;
                ob[25].room = cp; // the now empty motor
                if (cp == 17) // if you've reached the boat from the main land
                {
                    szActionDescription += "You've made it back to land!  You've escaped the horrors of Trash Island!\n";
                    // The trash counts as brought along when it is in the boat or carried.
                    if (ob[24].room != cp && ob[24].room != 18)
                    {
                        // not all trash in boat
                        szActionDescription += "However, you left all your trash back on the island!\n";
                        szActionDescription += "Go back and replay the entire series of adventures from the beginning!\n";
                    }
                    else
                        szActionDescription += "   You are a complete winner, the master of the saga!\nThe game now belongs to you, although a few others may have mastered it as you\nhave.\n                  --- THE END ---\n";
                    adventure_over();
                }
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_help()
        {
            szActionDescription += "Sorry, I can only describe what you see.\n";
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_score()
        {
            szActionDescription += "You have all the trashes from the last adventure ... I hope!\n";
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_oil(NounType noun)
        {
            if (noun == NounType.none)
                verb_what();
            else if ((noun != NounType.BAMB) && (noun != NounType.BARS))
                szActionDescription += "Can't be oiled.\n";
            else if (ob[3].room != 18)
                szActionDescription += "You don't have any oil.\n";
            else if (ob[5].room == cp)
                szActionDescription += "They already are.\n";
            else if (ob[4].room != cp)
                szActionDescription += "You don't see them here.\n";
            else
            {
                szActionDescription += "The hinges are now slippery, but the bars are still locked.\n";
                oiledBars = true;
                ob[3].room = 0; // don't have crude anymore
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_break()
        {
            szActionDescription += "Ouch!  You hurt your hand.\n";
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_kill()
        {
            szActionDescription += "Be more specific as to how.\n";
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_fill()
        {
            // The empty motor must be here, and the gasoline churn must be here or carried.
            if (ob[25].room != cp || (ob[21].room != cp && ob[21].room != 18))
                szActionDescription += "Something seems to be missing.\n";
            else
            {
                szActionDescription += "Ok\n";
                // Filling returns the churn to its powered state in the place the gasoline churn
                // was, and moves the fuel into a filled motor here.
                ob[20].room = ob[21].room; // powered-up churn
                ob[21].room = 0; // churn of gas
                ob[25].room = 0; // empty outboard
                ob[26].room = cp; // filled one
            }
        }

        /// <summary> Converted from win32 C/C++ verb handlers, may combine some of those </summary>
        void verb_remove(NounType noun)
        {
            if (noun == NounType.none)
                verb_what();
            else if (noun != NounType.BATT)
                szActionDescription += "You can't do that.\n";
            else if (ob[20].room != 18)
                szActionDescription += "You aren't holding anything with a battery in it.\n";
            else
            {
                szActionDescription += "Ok\n";
                ob[20].room = 0; // no more power supply
                ob[19].room = 18; // plain old churn
                ob[10].room = 18; // now carrying the battery itself
            }
        }

        internal void verb_save()
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = ".sav"; // Default file extension
            dlg.Filter = "Save files (.sav)|*.sav"; // Filter files by extension

            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // Save document
                string filename = dlg.FileName;

                System.IO.StreamWriter outfile;
                try
                {
                    outfile = new System.IO.StreamWriter(filename);
                }
                catch (Exception e)
                {
                    szActionDescription += "Error creating file \"" + filename + "\":\n" + e.Message + "\n";
                    return;
                }
                // The save format is one value per line: each object's room in ob order (28
                // lines), then place 10's Up exit, then cp, then oiledBars as "True" or "False".
                // verb_load reads in the same order, so both must change together.
                for (int i = 0; i < ob.Length; i++)
                    outfile.WriteLine(ob[i].room);
                outfile.WriteLine(p[10].exit[4]);
                outfile.WriteLine(cp);
                outfile.WriteLine(oiledBars.ToString());
                outfile.Flush();
                outfile.Close();
            }
        }

        internal void LoadGame()
        {

            if (verb_load())
            {
                // A finished game has its text box hidden, so a successful load brings input back
                // and re-enables saving.
                if (textBox1.Visibility != Visibility.Visible) // not visible
                {
                    textBox1.Visibility = Visibility.Visible;
                    textBox1.Focus();
                    if (owner != null)
                        owner.EnableSaveGameMenuItem(true);
                }
            }
            // This runs even when the dialog was cancelled or the load failed, so a savage in the
            // current place lunges again.
            show_room();
            this.InvalidateVisual();
        }

        bool verb_load()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".sav"; // Default file extension
            dlg.Filter = "Save files (.sav)|*.sav"; // Filter files by extension

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // Open document
                string filename = dlg.FileName;
                System.IO.StreamReader infile;
                try
                {
                    infile = new System.IO.StreamReader(filename);
                }
                catch (Exception e)
                {
                    szActionDescription += "Could not open \"" + filename + "\":\n" + e.Message + "\n";
                    return false;
                }

                string inline;
                try
                {
                    for (int i = 0; i < ob.Length; i++)
                    {
                        inline = infile.ReadLine();
                        // ReadLine returns null at end of file, and Int32.Parse throws on null or
                        // non-numeric text; the catch below handles both.
                        ob[i].room = Int32.Parse(inline);
                    }
                    inline = infile.ReadLine();
                    p[10].exit[4] = Int32.Parse(inline);
                    inline = infile.ReadLine();
                    cp = Int32.Parse(inline);
                    inline = infile.ReadLine();
                    // Boolean.Parse accepts the "True"/"False" text that bool.ToString wrote.
                    oiledBars = Boolean.Parse(inline);

                    infile.Close();
                }
                catch (Exception e)
                {
                    szActionDescription += "Error reading \"" + filename + "\":\n" + e.Message + "\n";
                    // Values read before the error stay in place, so the state may mix the old
                    // game with the file; ending the adventure stops further input on it.
                    adventure_over();
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary> Disable user input textbox and alert user that adventure has ended based on the appropriate event </summary>
        void adventure_over()
        {
            // Hiding the box ends input; the save menu item is disabled with it and re-enabled by
            // LoadGame.
            textBox1.Visibility = Visibility.Hidden;
            if (owner != null)
                owner.EnableSaveGameMenuItem(false);
            szActionDescription += "\n\nThe adventure has ended.\n\n";
        }
    }
}
