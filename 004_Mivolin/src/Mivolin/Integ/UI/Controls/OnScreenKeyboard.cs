/*
 * Builds an on-screen keyboard inside a panel, either a QWERTY layout or a numeric pad picked by
 * NumPad. The buttons are made once, when the control is created, so NumPad and Width must be set
 * before then. Each row is centred on the panel width. Key presses go to two handlers set from
 * outside: one for text keys and one for the '<' backspace keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mivolin.Integ.UI.Properties;

namespace Mivolin.Integ.UI.Controls
{
    public class OnScreenKeyboard : Panel
    {
        private readonly Color _keyBackgroundColor = ColorTranslator.FromHtml("#d1d2d4");
        private readonly Color _keyForegroundColor = ColorTranslator.FromHtml("#58585a");
        private readonly Font _buttonFont = new Font(FontFamily.GenericSansSerif, 20.25f, FontStyle.Regular);
        private bool _numPad = false;

        /// <summary>
        /// Static and set to the chosen layout on each build, so every keyboard instance writes to
        /// the same field.
        /// </summary>
        private static char[][] KEYS;

        /// <summary>
        /// Each '&lt;' is a backspace key and gets an icon instead of text; the QWERTY layout has
        /// two of them, so two buttons share one name.
        /// </summary>
        private static readonly char[][] QWERTY =
        {
            new[] {'1', '2', '3', '4', '5', '6', '7', '8', '9', '0', '-', '=', '<'},
            new[] {'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', '[', ']', '\\'},
            new[] {'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', ';', '\'', '#', '<'},
            new[] {'z', 'x', 'c', 'v', 'b', 'n', 'm', ',', '.', '/'}
        };

        private static readonly char[][] NUMPAD =
        {
            new[] {'1', '2', '3', '<'},
            new[] {'4', '5', '6'},
            new[] {'7', '8', '9'},
            new[] {'0'}
        };


        private static readonly int qwertyKeySize = 51;
        /// <summary>
        /// Numpad keys are 82 px wide and 80 px high; QWERTY keys are 51 px square.
        /// </summary>
        private static readonly int digitKeySizeX = 82; // 80 + 2 px for border = compensate for multiple items outside of 80 px bounds
        private static readonly int digitKeySizeY = 80;
        private static readonly int gap = 4;

        public bool NumPad
        {
            get { return _numPad; }
            set { _numPad = value; }
        }

        protected override void OnCreateControl()
        {
            // Runs before the base call, when Width is already known, because the row centring
            // uses it.
            GenerateKeys();

            base.OnCreateControl();
        }

        private EventHandler _keyboardBtnClick;
        private EventHandler _backspaceBtnClick;

        private void GenerateKeys()
        {
            var rowOffset = 0;

            int keySizeX = 0;
            int keySizeY = 0;

            if (_numPad)
            {
                KEYS = NUMPAD;
                keySizeX = digitKeySizeX;
                keySizeY = digitKeySizeY;
            }
            else
            {
                KEYS = QWERTY;
                keySizeX = keySizeY = qwertyKeySize;
            }

            foreach (var keyRow in KEYS)
            {
                //calculate full size of row
                var rowSize = (keyRow.Length*keySizeX) + (keyRow.Length - 1)*gap;

                //set start of x so the bounding box of the row is at the center of the keyboard
                var colOffset = (Width/2) - (rowSize/2);

                foreach (var key in keyRow)
                {
                    // A space key would add no button but would still move the next key along,
                    // leaving a gap.
                    if (key != ' ')
                    {
                        var btn = new Button();
                        
                        btn.BackColor = _keyBackgroundColor;
                        btn.ForeColor = _keyForegroundColor;
                        btn.FlatStyle = FlatStyle.Flat;
                        btn.Font = _buttonFont;

                        btn.Location = new Point(colOffset, rowOffset);
                        btn.Size = new Size(keySizeX, keySizeY);
                        btn.FlatAppearance.BorderSize = 0;

                        if (key == '0' && NumPad)
                        {
                            // The numpad zero spans two key widths plus the gap between them, 2*82
                            // + 4 = 168 px.
                            btn.Size = new Size((keySizeX * 2) + gap, keySizeY);
                        }

                        if (key == '<')
                        {
                            btn.BackgroundImage = Resources.icon_backspace_small;
                            btn.BackgroundImageLayout = ImageLayout.Center;
                            btn.Click += BackspaceBtnClick;
                            btn.Name = "onScreenKeyboardButtonBksp";
                        }
                        else
                        {
                            btn.Text = key.ToString();
                            btn.Click += KeyboardBtnClick;
                            // Names follow the key character, such as "onScreenKeyboardButtonq",
                            // so each text key can be found by name.
                            btn.Name = "onScreenKeyboardButton" + key;
                        }

                        Controls.Add(btn);
                    }

                    colOffset += keySizeX + gap;
                }

                rowOffset += keySizeY + gap;
            }
        }

        private void KeyboardBtnClick(object sender, EventArgs e)
        {
            // Forwards to the handler set by SetTextClickHandler; the sender is the button, whose
            // Text holds the character.
            _keyboardBtnClick.Invoke(sender, e);
        }

        private void BackspaceBtnClick(object sender, EventArgs e)
        {
            _backspaceBtnClick.Invoke(sender, e);
        }

        public void SetTextClickHandler(EventHandler keyboardBtnClick)
        {
            _keyboardBtnClick = keyboardBtnClick;
        }

        public void SetBackspaceClickHandler(EventHandler backspaceBtnClick)
        {
            _backspaceBtnClick = backspaceBtnClick;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The shared font is released after the base dispose has removed the buttons that use
            // it.
            if (disposing) _buttonFont.Dispose();
        }
    }
}
