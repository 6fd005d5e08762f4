/*
 * Keeps the find-and-replace options as named values under AddinManager.OptionsKey, using the
 * adxRegSettings helpers. The class has no fields. Each getter reads its stored value and each
 * setter writes it straight back, so every access goes to the store and any two instances see the
 * same settings. Each getter passes a default, which a caller gets before anything has been
 * written. Most value names match their property names. Stored settings are found by the string,
 * not by the property, so renaming a string leaves settings saved under the old name unread.
 */
using AddinExpress.AddIns.Common;

namespace AddinExpress.AddIns.FindAndReplace
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class adxRegistry
    {
        /// <summary>
        /// Its default is true, so this reads true until some caller writes false. FirstStart
        /// further down is a separate value with its own name, so writing one of the two does not
        /// change the other.
        /// </summary>
        public bool chFirstStart
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value);
            }
        }
        /// <summary>
        /// Its default is false, the opposite of the first-start flags, so it stays off until a
        /// caller sets it.
        /// </summary>
        public bool ShowUndoInformationMessage
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowUndoInformationMessage", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowUndoInformationMessage", value);
            }
        }
        /// <summary>
        /// Its default is false and it is stored independently of every other option here.
        /// </summary>
        public bool expandResults
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "expandResults", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "expandResults", value);
            }
        }
        /// <summary>
        /// The value name starts with a lowercase letter while the property name does not. Keep the
        /// string as written, because saved settings are looked up by that exact string.
        /// </summary>
        public bool CausesSlowdown
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "causesSlowdown", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "causesSlowdown", value);
            }
        }
        /// <summary>
        /// rbFormula, rbValue, rbComment and rbHyperlink are four independent booleans. Nothing
        /// here keeps exactly one of them true. Only rbValue defaults to true, so a first read
        /// gives false, true, false, false in that order.
        /// </summary>
        public bool rbFormula
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbFormula", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbFormula", value);
            }
        }
        /// <summary>
        /// This is the only one of the four search-target flags whose default is true.
        /// </summary>
        public bool rbValue
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbValue", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbValue", value);
            }
        }
        public bool rbComment
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbComment", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbComment", value);
            }
        }
        public bool rbHyperlink
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbHyperlink", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbHyperlink", value);
            }
        }
        /// <summary>
        /// rbRows defaults to true and rbColumns to false. Writing one does not clear the other, so
        /// a caller that switches direction must write both.
        /// </summary>
        public bool rbRows
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbRows", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbRows", value);
            }
        }
        public bool rbColumns
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbColumns", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbColumns", value);
            }
        }
        /// <summary>
        /// Both match flags, case and entire cell, default to false and are saved separately.
        /// </summary>
        public bool chMatchCase
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chMatchCase", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chMatchCase", value);
            }
        }
        public bool chEntireCell
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chEntireCell", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chEntireCell", value);
            }
        }
        /// <summary>
        /// rbSelectAll defaults to true, while rbSelectActive and rbSelection default to false.
        /// Like the other groups, the three are written one by one, so changing the scope means
        /// writing all three to keep them consistent.
        /// </summary>
        public bool rbSelectAll
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbSelectAll", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbSelectAll", value);
            }
        }
        public bool rbSelectActive
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbSelectActive", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbSelectActive", value);
            }
        }
        public bool rbSelection
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbSelection", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbSelection", value);
            }
        }
        /// <summary>
        /// The list is read as a string array with null as its default. A caller must therefore
        /// handle null for a list that was never saved. ListReplace follows the same rule.
        /// </summary>
        public string[] ListFind
        {
            get
            {
                return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "ListFind", null);
            }
            set
            {
                adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "ListFind", value);
            }
        }
        public string[] ListReplace
        {
            get
            {
                return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "ListReplace", null);
            }
            set
            {
                adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "ListReplace", value);
            }
        }
        /// <summary>
        /// Both the find text and the replace text default to string.Empty, and each is stored as a
        /// single string separate from the history lists above.
        /// </summary>
        public string edFindText
        {
            get
            {
                return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "edFindText", string.Empty);
            }
            set
            {
                adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "edFindText", value);
            }
        }
        public string edReplaceText
        {
            get
            {
                return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "edReplaceText", string.Empty);
            }
            set
            {
                adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "edReplaceText", value);
            }
        }
        /// <summary>
        /// This property never touches the store. The getter always returns false and the setter
        /// discards its value, so writing true and reading back still gives false.
        /// </summary>
        public bool PanelVisible
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        /// <summary>
        /// Unlike the other ch values, this is stored as an integer, with 2 as its default.
        /// </summary>
        public int chUseShortCut
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "chUseShortCut", 2);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "chUseShortCut", value);
            }
        }
        /// <summary>
        /// Both this and chFirstStart default to true but live under different value names, so
        /// clearing one leaves the other reading true.
        /// </summary>
        public bool FirstStart
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value);
            }
        }
        /// <summary>
        /// With nothing saved, the window size reads as 340 wide by 500 high. Width and height are
        /// separate values, so a caller saving a new size should write both.
        /// </summary>
        public int frmWidth
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmWidth", 340);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmWidth", value);
            }
        }
        public int frmHeight
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmHeight", 500);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmHeight", value);
            }
        }
        /// <summary>
        /// frmPointX and frmPointY both default to -1 and are stored separately, so a caller saving
        /// a position should write the pair together.
        /// </summary>
        public int frmPointX
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmPointX", -1);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmPointX", value);
            }
        }
        public int frmPointY
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmPointY", -1);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmPointY", value);
            }
        }
        /// <summary>
        /// An integer whose default is 0, stored apart from the size and position values.
        /// </summary>
        public int frmDock
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmDock", 0);
            }
            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmDock", value);
            }
        }
        /// <summary>
        /// Its default is true, so the flag is on until a caller writes false.
        /// </summary>
        public bool NotIgnoringDecimals
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "NotIgnoringDecimals", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "NotIgnoringDecimals", value);
            }
        }
        /// <summary>
        /// Of the three update options, CheckForUpdatesAtStartup and CheckOnlyRelease default to
        /// true and UpdateWhenOkClicked to false.
        /// </summary>
        public bool CheckForUpdatesAtStartup
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value);
            }
        }
        /// <summary>
        /// Its default is false and it is read and written independently of the other two update
        /// flags.
        /// </summary>
        public bool UpdateWhenOkClicked
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value);
            }
        }
        public bool CheckOnlyRelease
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true);
            }
            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value);
            }
        }
    }
}
