using System;
using System.Collections.Specialized;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using xGameConsoleXNA.Properties;

namespace xGameConsoleXNA
{
    /// <summary>
    /// The console itself: the printed lines, the line being typed, the open/close animation and
    /// the blinking cursor. A host hands it the game time (<c>Update</c>) and the keyboard state
    /// (<c>ProcessKeys</c>) and draws it; Enter runs the typed line through <c>CommandManager</c>.
    /// </summary>
    public class Console
    {
        public enum ConsoleState { Closed, Opening, Open, Closing }

        #region Events

        /// <summary>
        /// Raised for each line before it is added to <c>Entries</c>; setting e.Cancel keeps the
        /// line out.
        /// </summary>
        public delegate void PrintEventHandler(object Sender, PrintEventArgs e);
        public event PrintEventHandler PrintEvent;

        /// <summary>
        /// Raised when Enter is pressed, before the line is printed and run. A handler may replace
        /// e.Text, which is then printed and run instead, or set e.Cancel to drop the line.
        /// </summary>
        public delegate void ProcessEntryLineEventHandler(object Sender, ProcessEntryLineEventArgs e);
        public event ProcessEntryLineEventHandler ProcessEntryLine;

        #endregion

        #region Vars

        /// <summary>
        /// The characters a US keyboard types with <c>mobjSymbolKeys</c>, without and with Shift.
        /// </summary>
        private const string mstrPlain = "`1234567890-=[]\\;',./";
        private const string mstrShifted = "~!@#$%^&*()_+{}|:\"<>?";
        private static readonly Keys[] mobjSymbolKeys = new Keys[] {
            Keys.OemTilde, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.D0,
            Keys.OemMinus, Keys.OemPlus, Keys.OemOpenBrackets, Keys.OemCloseBrackets, Keys.OemPipe,
            Keys.OemSemicolon, Keys.OemQuotes, Keys.OemComma, Keys.OemPeriod, Keys.OemQuestion };

        private CommandManager mobjCommandManager;
        private StringCollection mobjEntries = new StringCollection();
        private string mstrEntryline = string.Empty;
        private ConsoleState mobjState = ConsoleState.Closed;
        private float msngMaxConsolePercentage = 50.0f;
        private float msngCurrentConsolePercentage = 0.0f;
        private float msngConsoleSpeed = 0.5f;
        private KeyboardState mobjPreviousKeys;
        private double mdblBlinkTime = 0;
        private bool mblnCursorOn = true;

        #endregion

        public Console()
        {
            mobjCommandManager = new CommandManager(this);
        }

        #region Properties

        public CommandManager CommandManager { get { return mobjCommandManager; } }
        /// <summary>
        /// The printed lines, oldest first.
        /// </summary>
        public StringCollection Entries { get { return mobjEntries; } }
        /// <summary>
        /// The line being typed.
        /// </summary>
        public string Entryline { get { return mstrEntryline; } set { mstrEntryline = value; } }
        public ConsoleState State { get { return mobjState; } set { mobjState = value; } }
        public bool IsVisible { get { return mobjState != ConsoleState.Closed; } }
        /// <summary>
        /// The share of the host's area, in percent, the open console covers.
        /// </summary>
        public float MaxConsolePercentage { get { return msngMaxConsolePercentage; } set { msngMaxConsolePercentage = value; } }
        /// <summary>
        /// The share, in percent, the console covers now.
        /// </summary>
        public float CurrentConsolePercentage { get { return msngCurrentConsolePercentage; } }
        /// <summary>
        /// Percent a millisecond the console opens and closes by.
        /// </summary>
        public float ConsoleSpeed { get { return msngConsoleSpeed; } set { msngConsoleSpeed = value; } }
        /// <summary>
        /// The text to draw after the entry line now: the cursor character while the blink is on,
        /// else empty.
        /// </summary>
        public string Cursor { get { return mblnCursorOn ? Settings.Default.CursorBlickChar : string.Empty; } }

        #endregion

        #region Update

        /// <summary>
        /// Moves CurrentConsolePercentage by ConsoleSpeed percent a millisecond: toward
        /// MaxConsolePercentage while Opening or Open (Opening becomes Open there), toward 0 while
        /// Closing (which then becomes Closed). Flips the cursor every CursorBlinkRate ms.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            double dblElapsed = gameTime.ElapsedGameTime.TotalMilliseconds;
            float sngStep = (float)dblElapsed * msngConsoleSpeed;
            switch (mobjState)
            {
                case ConsoleState.Opening:
                case ConsoleState.Open:
                    msngCurrentConsolePercentage = Math.Min(msngCurrentConsolePercentage + sngStep, msngMaxConsolePercentage);
                    if (msngCurrentConsolePercentage >= msngMaxConsolePercentage)
                        mobjState = ConsoleState.Open;
                    break;
                case ConsoleState.Closing:
                    msngCurrentConsolePercentage = Math.Max(msngCurrentConsolePercentage - sngStep, 0.0f);
                    if (msngCurrentConsolePercentage <= 0.0f)
                        mobjState = ConsoleState.Closed;
                    break;
            }
            mdblBlinkTime += dblElapsed;
            if (mdblBlinkTime >= Settings.Default.CursorBlinkRate)
            {
                mdblBlinkTime = 0;
                mblnCursorOn = !mblnCursorOn;
            }
        }

        /// <summary>
        /// Types the keys pressed since the previous call into Entryline, as a US keyboard does
        /// (Shift gives capitals and the shifted symbols). Back deletes the last character; Enter
        /// runs the line.
        /// </summary>
        public void ProcessKeys(KeyboardState state)
        {
            bool blnShift = state.IsKeyDown(Keys.LeftShift) || state.IsKeyDown(Keys.RightShift);
            foreach (Keys key in state.GetPressedKeys())
            {
                if (mobjPreviousKeys.IsKeyDown(key))
                    continue;
                int intSymbol = Array.IndexOf(mobjSymbolKeys, key);
                if (key >= Keys.A && key <= Keys.Z)
                    mstrEntryline += (char)((blnShift ? 'A' : 'a') + (key - Keys.A));
                else if (intSymbol != -1)
                    mstrEntryline += (blnShift ? mstrShifted : mstrPlain)[intSymbol];
                else if (key == Keys.Space)
                    mstrEntryline += " ";
                else if (key == Keys.Back && mstrEntryline.Length > 0)
                    mstrEntryline = mstrEntryline.Substring(0, mstrEntryline.Length - 1);
                else if (key == Keys.Enter)
                    DoProcessEntryLine();
            }
            mobjPreviousKeys = state;
        }

        /// <summary>
        /// Empties Entryline, prints the line and runs it; the command prints what it means to
        /// show, and what it returns is left to feed other commands.
        /// </summary>
        private void DoProcessEntryLine()
        {
            ProcessEntryLineEventArgs e = new ProcessEntryLineEventArgs(mstrEntryline);
            mstrEntryline = string.Empty;
            if (ProcessEntryLine != null) ProcessEntryLine(this, e);
            if (e.Cancel)
                return;
            Print(e.Text);
            mobjCommandManager.Execute(e.Text);
        }

        #endregion

        #region Printing

        /// <summary>
        /// Adds the text to Entries, one entry a line when it holds line breaks.
        /// </summary>
        public void Print(string text)
        {
            foreach (string strLine in text.Replace("\r\n", "\n").Split('\n'))
            {
                PrintEventArgs e = new PrintEventArgs(strLine);
                if (PrintEvent != null) PrintEvent(this, e);
                if (!e.Cancel)
                    mobjEntries.Add(strLine);
            }
        }

        public void Print(string[] lines)
        {
            foreach (string strLine in lines)
                Print(strLine);
        }

        public void Print(StringCollection lines)
        {
            foreach (string strLine in lines)
                Print(strLine);
        }

        public void PrintBlankLine()
        {
            Print(string.Empty);
        }

        #endregion
    }
}
