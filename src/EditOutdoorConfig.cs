/*
 * Presents a dialog for editing a ComfortOutdoorConfig. The constructor appends one labelled row
 * per visible setting to _Rows, passes them to the GenericGrid base with SetRows, then calls
 * Language.Translate on the form. The Config property is the only way data moves in and out. Its
 * getter builds a new object from the controls, and its setter pushes values into them, converting
 * stored milliseconds to whole seconds and back. Two checkbox handlers enable or disable the
 * inputs that depend on them, and the setter also calls them directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace norlevio
{
    public class EditOutdoorConfig : GenericGrid
    {
        /// <summary>
        /// _DetectMotion, _MotionThreshold and _PixelThreshold get no AddControl row, so they are
        /// not shown in the grid, yet their values still pass through the Config getter and setter
        /// unchanged.
        /// </summary>
        private readonly CheckBox _DetectMotion = new CheckBox();
        private readonly NumericUpDown _MotionThreshold = new NumericUpDown() { Minimum = 0, Maximum = 99999 };
        private readonly NumericUpDown _PixelThreshold = new NumericUpDown() { Minimum = 0, Maximum = 255 };
        private readonly CheckBox _RandomizeKeys = new CheckBox();
        private readonly TextBox _MasterKey = new TextBox();
        /// <summary>
        /// The ShowTime and timeout spin boxes hold whole seconds while Config stores milliseconds,
        /// so these bounds also cap the stored value, for example at 10000 for ShowTimeInvalidCode.
        /// </summary>
        private readonly NumericUpDown _ShowTimeInvalidCode = new NumericUpDown() { Minimum = 0, Maximum = 10 };
        private readonly NumericUpDown _ShowTimeDoorOpen = new NumericUpDown() { Minimum = 0, Maximum = 10 };
        private readonly NumericUpDown _ShowTimeCall = new NumericUpDown() { Minimum = 0, Maximum = 10 };
        private readonly NumericUpDown _ShowTimeNoCall = new NumericUpDown() { Minimum = 0, Maximum = 10 };
        private readonly NumericUpDown _ShowTimeStartCall = new NumericUpDown() { Minimum = 0, Maximum = 99 };
        private readonly NumericUpDown _PadTimeOut = new NumericUpDown() { Minimum = 1, Maximum = 10 };
        private readonly CheckBox _SizeButtons = new CheckBox();
        private readonly NumericUpDown _InputTimeout = new NumericUpDown() { Minimum = 10, Maximum = 99 };
        private readonly ComboBox _Language = new ComboBox();
        private readonly NumericUpDown _SoundLevel = new NumericUpDown() { Minimum = 0, Maximum = 9 };
        private readonly NumericUpDown _DoorOpenTime = new NumericUpDown() { Minimum = 0, Maximum = 10 };
        private readonly NumericUpDown _ShowTimeInUse = new NumericUpDown() { Minimum = 0, Maximum = 10 };
        private readonly CheckBox _ShowWelcomeScreen = new CheckBox();
        private readonly CheckBox _RadarEnabled = new CheckBox();
        /// <summary>
        /// Minimum 1 is switched to 0 by radarEnabled_CheckedChanged when radar is off, so that a
        /// RadarLevel of 0 can be held.
        /// </summary>
        private readonly NumericUpDown _RadarLevel = new NumericUpDown() { Minimum = 1, Maximum = 10 };
        private readonly TextBox _SpecialCode = new TextBox();
        private readonly ComboBox _SpecialCodeFunction = new ComboBox();
        private readonly CheckBox _ShowLastCalled = new CheckBox();
        private readonly NumericUpDown _ShowTimeLastCalled = new NumericUpDown() { Minimum = 0, Maximum = 99 };
        /// <summary>
        /// Filled by AddControl in constructor order, which becomes the top-to-bottom row order
        /// given to SetRows.
        /// </summary>
        private List<Row> _Rows = new List<Row>();

        /// <summary>
        /// Every AddControl call comes before SetRows, so _Rows is complete when the grid receives
        /// it.
        /// </summary>
        public EditOutdoorConfig()
            : base(3)
        {
            Text = "FRMCONFIG";
            ClientSize = new System.Drawing.Size(900, 480);
            StartPosition = FormStartPosition.CenterParent;
            AddControl("LBLSHOWTIMEINVALIDCODE", _ShowTimeInvalidCode);
            AddControl("LBLSHOWTIMEDOOROPEN", _ShowTimeDoorOpen);
            AddControl("LBLSHOWTIMECALL", _ShowTimeCall);
            AddControl("LBLSHOWTIMENOCALL", _ShowTimeNoCall);
            AddControl("LBLSHOWTIMESTARTCALL", _ShowTimeStartCall);
            AddControl("LBLSHOWTIMEOUTINUSE", _ShowTimeInUse);
            AddControl("LBLPADTIMEOUT", _PadTimeOut);
            AddControl("LBLINPUTTIMEOUT", _InputTimeout);
            AddControl("LBLDOOROPENTIME", _DoorOpenTime);
            AddControl("LBLRANDOMIZEKEYS", _RandomizeKeys);
            AddControl("LBLMASTERKEY", _MasterKey);
            AddControl("LBLSIZEBUTTONS", _SizeButtons);
            AddControl("LBLLANGUAGE", _Language);
            AddControl("LBLSOUNDLEVEL", _SoundLevel);
            AddControl("LBLSHOWWELCOMESCREEN", _ShowWelcomeScreen);
            AddControl("LBLENABLERADAR", _RadarEnabled);
            AddControl("LBLRADARLVL", _RadarLevel);
            AddControl("LBLSPECIALCODE", _SpecialCode);
            AddControl("LBLSPECIALCODEFUNCTION", _SpecialCodeFunction);
            AddControl("LBLSHOWLASTCALLED", _ShowLastCalled);
            AddControl("LBLSHOWTIMELASTCALLED", _ShowTimeLastCalled);

            // These raw strings are what Config stores and matches, while the text the user sees
            // comes from language_Format.
            _Language.Items.Add("Deutsch");
            _Language.Items.Add("English");
            _Language.Items.Add("French");
            _Language.FormattingEnabled = true;
            _Language.DropDownStyle = ComboBoxStyle.DropDownList;

            _SpecialCodeFunction.Items.Add("Light");
            _SpecialCodeFunction.Items.Add("Concierge");
            _SpecialCodeFunction.Items.Add("Internal");
            // The empty item gives the setter an entry to select when SpecialCodeFunction is an
            // empty string.
            _SpecialCodeFunction.Items.Add("");
            _SpecialCodeFunction.FormattingEnabled = true;
            _SpecialCodeFunction.DropDownStyle = ComboBoxStyle.DropDownList;

            // The Format handlers change only the displayed text, so SelectedItem keeps the raw
            // item string.
            _Language.Format += language_Format;
            _SpecialCodeFunction.Format += specialCodeFunction_Format;
            _RadarEnabled.CheckedChanged += radarEnabled_CheckedChanged;
            _ShowLastCalled.CheckedChanged += showLastCalledCheckedChanged;

            SetRows(_Rows, true);
            Language.Translate(this);
        }

        /// <summary>
        /// Each row pairs a fill-docked label, whose text is the given key, with the editing
        /// control, and every row gets the same 5 percent RowStyle.
        /// </summary>
        private void AddControl(string name, Control control)
        {
            _Rows.Add(
                new Row()
                {
                    Left = new Label() { Text = name, Dock = DockStyle.Fill },
                    Right = control,
                    Style = new RowStyle(SizeType.Percent, 5)
                });
        }

        private void language_Format(object sender, ListControlConvertEventArgs e)
        {
            // The display text is the translation of a prefixed key, so the item English is looked
            // up as LNG_English.
            e.Value = Language.Translate("LNG_" + e.ListItem.ToString());
        }

        private void specialCodeFunction_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = Language.Translate("SPECIALFUNCTION_" + e.ListItem.ToString());
        }

        public ComfortOutdoorConfig Config
        {
            get
            {
                // Each read builds a new snapshot. Seconds become milliseconds, so 3 in
                // _ShowTimeCall gives ShowTimeCall 3000, while SoundLevel, DoorOpenTime and
                // RadarLevel are copied unscaled. A combo box with no selection yields an empty
                // string.
                return
                    new ComfortOutdoorConfig()
                    {
                        DetectMotion = _DetectMotion.Checked,
                        MotionThreshold = (int)_MotionThreshold.Value,
                        PixelThreshold = (int)_PixelThreshold.Value,
                        RandomizeKeys = _RandomizeKeys.Checked,
                        MasterKey = _MasterKey.Text,
                        ShowTimeInvalidCode = (int)_ShowTimeInvalidCode.Value * 1000,
                        ShowTimeDoorOpen = (int)_ShowTimeDoorOpen.Value * 1000,
                        ShowTimeCall = (int)_ShowTimeCall.Value * 1000,
                        ShowTimeNoCall = (int)_ShowTimeNoCall.Value * 1000,
                        ShowTimeStartCall = (int)_ShowTimeStartCall.Value * 1000,
                        PadTimeOut = (int)_PadTimeOut.Value * 1000,
                        SizeButtons = _SizeButtons.Checked,
                        InputTimeout = (int)_InputTimeout.Value * 1000,
                        Language = _Language.SelectedItem == null ? "" : _Language.SelectedItem.ToString(),
                        SoundLevel = (int)_SoundLevel.Value,
                        DoorOpenTime = (int)_DoorOpenTime.Value,
                        ShowTimeInUse = (int)_ShowTimeInUse.Value * 1000,
                        ShowWelcomeScreen = _ShowWelcomeScreen.Checked,
                        RadarLevel = (int)_RadarLevel.Value,
                        SpecialCode = _SpecialCode.Text,
                        SpecialCodeFunction = _SpecialCodeFunction.SelectedItem == null ? "" : _SpecialCodeFunction.SelectedItem.ToString(),
                        ShowLastCalled = _ShowLastCalled.Checked,
                        ShowTimeLastCalled = (int)_ShowTimeLastCalled.Value * 1000
                    };
            }
            set
            {
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
                // so incoming values must fit the ranges above after scaling. For example,
                // ShowTimeCall 15000 becomes 15, which is above the maximum of 10.
                _DetectMotion.Checked = value.DetectMotion;
                _MotionThreshold.Value = value.MotionThreshold;
                _PixelThreshold.Value = value.PixelThreshold;
                _RandomizeKeys.Checked = value.RandomizeKeys;
                _MasterKey.Text = value.MasterKey;
                // Integer division truncates, so 2500 ms shows as 2 and reads back as 2000.
                _ShowTimeInvalidCode.Value = value.ShowTimeInvalidCode / 1000;
                _ShowTimeDoorOpen.Value = value.ShowTimeDoorOpen / 1000;
                _ShowTimeCall.Value = value.ShowTimeCall / 1000;
                _ShowTimeNoCall.Value = value.ShowTimeNoCall / 1000;
                _ShowTimeStartCall.Value = value.ShowTimeStartCall / 1000;
                _PadTimeOut.Value = value.PadTimeOut / 1000;
                _SizeButtons.Checked = value.SizeButtons;
                _InputTimeout.Value = value.InputTimeout / 1000;
                _Language.SelectedItem = value.Language;
                _SoundLevel.Value = value.SoundLevel;
                _DoorOpenTime.Value = value.DoorOpenTime;
                _ShowTimeInUse.Value = value.ShowTimeInUse / 1000;
                _ShowWelcomeScreen.Checked = value.ShowWelcomeScreen;
                // A RadarLevel of 0 means radar off. The handler is called directly because
                // CheckedChanged fires only when Checked actually changes. It must run before
                // _RadarLevel.Value is assigned, because it overwrites Value with 3 or 0 and sets
                // the Minimum that decides whether 0 is accepted.
                _RadarEnabled.Checked = value.RadarLevel != 0;
                radarEnabled_CheckedChanged(null, null);
                _RadarLevel.Value = value.RadarLevel;
                _SpecialCode.Text = value.SpecialCode;
                _SpecialCodeFunction.SelectedItem = value.SpecialCodeFunction;
                _ShowLastCalled.Checked = value.ShowLastCalled;
                // Called directly for the same reason, so the Enabled state of _ShowTimeLastCalled
                // matches even when Checked did not change.
                showLastCalledCheckedChanged(null, null);
                _ShowTimeLastCalled.Value = value.ShowTimeLastCalled / 1000;
            }
        }

        /// <summary>
        /// Checking enables the level at Minimum 1 and resets it to 3. Unchecking disables it and
        /// lowers Minimum to 0 before setting Value to 0, which Minimum 1 would reject.
        /// </summary>
        private void radarEnabled_CheckedChanged(object sender, EventArgs e)
        {
            _RadarLevel.Enabled = _RadarEnabled.Checked;
            if (_RadarEnabled.Checked)
            {
                _RadarLevel.Minimum = 1;
                _RadarLevel.Value = 3;
            }
            else
            {
                _RadarLevel.Minimum = 0;
                _RadarLevel.Value = 0;
            }
        }

        private void showLastCalledCheckedChanged(object sender, EventArgs e)
        {
            // Only Enabled is toggled, so the value is kept and still written out by the Config
            // getter.
            _ShowTimeLastCalled.Enabled = _ShowLastCalled.Checked;
        }
    }
}
