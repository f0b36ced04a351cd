/*
 * Captions and messages for editing shortcuts: column headings, show/hide button texts, a
 * group-delete tooltip and prompt, and validation errors. Most of the errors name where a
 * conflicting use was found: the same group, the common group, the RIS-PACS group, another group
 * or several groups, or the NextMandatoryDWFieldShortcutKey setting. Others cover an invalid key
 * combination, a failed save, and an empty list.
 */
namespace Velneto.RISr2.velvoNor.RISShortcuts
{
    public static class ShortcutsConstants
    {
        public const string ACTION_NAME = "Action Name";
        public const string SHORTCUT = "Shortcut";
        /// <summary>
        /// The text stops at "in", with no trailing space or group name.
        /// </summary>
        public const string DELETET_GROUP_TOOLTIP = "Delete all the chosen shortcuts in";
        public const string DELETET_GROUP_MSG = "Are you sure you want to delete all chosen shortcuts in this action group?";
        /// <summary>
        /// Button texts in a show/hide pair for default shortcuts.
        /// </summary>
        public const string DISPLAY_DEFAULT_TEXT_BUTTON = "Show Default Shortcuts";
        public const string HIDE_DEFAULT_TEXT_BUTTON = "Hide Default Shortcuts";
        /// <summary>
        /// The text ends with a colon, and the conflicting action is not part of it.
        /// </summary>
        public const string INVALID_RIS_SHORTCUT_ERR_MSG = "This shortcut is used for:";
        public const string EXISTS_IN_GROUP_ERR_MSG = "This shortcut is used for another action in this action group.";
        public const string EQUAL_TO_NEXT_MANDATORY_DW_FIELD_ERR_MSG = "This shortcut is used in the NextMandatoryDWFieldShortcutKey configuration setting for moving to the next mandatory field in RIS DWs.";
        public const string EXISTS_IN_ALL_WINDOWS_GROUP_ERR_MSG = "This shortcut is used in the Common Action group.";
        public const string EXISTS_IN_PACS_GROUP_ERR_MSG = "This shortcut is used in the RIS-PACS Integration action group.";
        public const string EXISTS_IN_ANOTHER_GROUP_ERR_MSG = "This shortcut is used in another action group";
        public const string EXISTS_IN_ANOTHER_GROUPS_ERR_MSG = "This shortcut is used in multiple action groups";
        public const string COMBINATION_ERROR = "Invalid key combination.";
        public const string SAVED_FAILED = "Cannot save the assigned shortcuts because they are invalid.";
        /// <summary>
        /// The CAF variant differs only by naming "this form".
        /// </summary>
        public const string NO_DISPLAY_SHORTCUTS = "No shortcuts have been assigned.";
        public const string NO_DISPLAY_SHORTCUTS_CAF = "No shortcuts have been assigned in this form.";
    }
}
