using System;
using System.Reflection;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using AxAcroPDFLib;
using Infragistics.Win.UltraWinToolbars;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.Controls;

namespace Velneto.RISr2.velvoNor.ControlIntercept
{
    /// <summary>
    /// Static helper. The language key, right-to-left flag and reflection caches are shared by
    /// every screen in the process.
    /// </summary>
    public class GUIIntercept
    {
        //Initialized in ApplyTranslation()
        static decimal languageKey;
        /// <summary>
        /// Per-type reflection caches. Null results are cached too, so a type lacking the property
        /// is probed only once. They are plain Dictionaries with no locking, so callers must stay
        /// on one thread.
        /// </summary>
        static Dictionary<Type, PropertyInfo> rightToLeftPropInfo = new Dictionary<Type, PropertyInfo>();
        static Dictionary<Type, PropertyInfo> rightToLeftLayoutPropInfo = new Dictionary<Type, PropertyInfo>();
        static Dictionary<Type, PropertyInfo> textPropInfo = new Dictionary<Type, PropertyInfo>();
        static Dictionary<Type, PropertyInfo> displayTextPropInfo = new Dictionary<Type, PropertyInfo>();
        static Dictionary<Type, PropertyInfo> accessibleNamePropInfo = new Dictionary<Type, PropertyInfo>();
        static Dictionary<Type, PropertyInfo> accessibleDescriptionPropInfo = new Dictionary<Type, PropertyInfo>();

        static bool rightToLeft = false;
        static bool blnInit = false;
        public static string ServerIsOffLineMsg = "Server is Offline";

        // Flag can be set based on r2Studio        
        public static bool StudioTranslationFlag = false;

        #region Public Methods
        /// <summary>
        /// Apply localization and right to left layout to a control.
        /// </summary>
        /// <param name="guiObject">R2 obejct to Apply Localization and Right to Left Layout to.</param>
        public static void BeforeGUIObjectDisplayed(object guiObject)
        {
            // Uses the current user preferences for direction and language, with no alternate
            // lookup and isPreLogin false.
            BeforeGUIObjectDisplayed(guiObject, (Language)null, getRightToLeft(), getLanguageKey(), false);
        }

        /// <summary>
        /// Apply localization and right to left layout to a control.
        /// </summary>
        /// <param name="guiObject">R2 obejct to Apply Localization and Right to Left Layout to.</param>
        /// <param name="blnTranslate">Apply Translation ?</param>
        public static void BeforeGUIObjectDisplayed(object guiObject, bool blnTranslate)
        {
            BeforeGUIObjectDisplayed(guiObject, (Language)null, getRightToLeft(), getLanguageKey(), false, blnTranslate);
        }

        /// <summary>
        /// Apply localization and right to left layout to a control.
        /// </summary>
        /// <param name="guiObject">R2 obejct to Apply Localization and Right to Left Layout to.</param>
        /// <param name="altLangLookup">Alternate language/language lookup nested collection object.</param>
        public static void BeforeGUIObjectDisplayed(object guiObject, Language altLangLookup, bool rToLeft, decimal sLangKey, bool isPreLogin)
        {
            // Translation defaults to on for this overload.
            BeforeGUIObjectDisplayed(guiObject, altLangLookup, rToLeft, sLangKey, isPreLogin, true);
        }

        /// <summary>
        /// Apply localization and right to left layout to a control.
        /// </summary>
        /// <param name="guiObject">R2 obejct to Apply Localization and Right to Left Layout to.</param>
        /// <param name="altLangLookup">Alternate language/language lookup nested collection object.</param>
        /// <param name="blnTranslate">Apply Translation or not</param>
        public static void BeforeGUIObjectDisplayed(object guiObject, Language altLangLookup, bool rToLeft, decimal sLangKey, bool isPreLogin, bool blnTranslate)
        {
            // Avoid designer calling this code on the Control. Exception at InitializeComponent in the Designer
            if (DesignTime.Check)
                return;

            rightToLeft = rToLeft;
            languageKey = sLangKey;

            // This conditional is a bit convoluted. Let's break it down:
            // For Right To Left Setting condition below -
            // AxDSOFramer excluded due to layout issues, so nothing is done with it 
            // This object doesn't display text, but prevents a tooltip from showing correctly, and causes intermittent steath exceptions.

            // Don't let controls get layout RightToLeft twice, it messes up Label Alignments and possibly other things
            if (rightToLeft && guiObject.ToString() != "AxDSOFramer.AxFramerControl")
            {
                ApplyRightToLeftLayout(guiObject);
            }

            //For Language Translation condition below
            //IsObjectLocalizable will not return positive for classes and base classes that are not R2Controls. These don't get Translated.
            //Add Date and Numeric Editors to the exclusion list - since there text is not localizable

            if (!(blnTranslate
                // Require AccessibleName property to be set for IsObjectlocalizable to return true.
                // Avoid designer calling this code on the Control. Exception at InitializeComponent in the Designer
                && !(guiObject is Infragistics.Win.UltraWinEditors.UltraDateTimeEditor)
                && !(guiObject is System.Windows.Forms.NumericUpDown)
                && !(guiObject is System.Windows.Forms.TextBox)
                && !(guiObject is System.Windows.Forms.MaskedTextBox))
                || guiObject is System.Windows.Forms.ComboBox)
            {
                return;
            }
            ApplyTranslation(guiObject, altLangLookup, isPreLogin);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Apply's right to left layout to supported GUI objects.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private static void ApplyRightToLeftLayout(object obj)
        {
            // If the object is an acroreader, special conditions when
            // preparring it for r2l layout.
            if (obj is AxAcroPDF)
            {
                AxAcroPDF axAcroPdf = (AxAcroPDF)obj;
            }
            else
            {
                // Forms go through this check and then also through the reflection path below.
                // Labels and TextBoxes return before reflection and keep their existing layout.
                if (obj is Form)
                {
                    Form form = (Form)obj;
                    if (form.RightToLeft == RightToLeft.Yes)
                    {
                        form.RightToLeftLayout = rightToLeft;
                    }
                }
                else if ((obj is Label) || (obj is TextBox))
                {
                    return;
                }

                // Only those objects with RightToLeftLayout properties (which Microsoft has done for us)
                // can be set ot True (don't want to throw exceptions throughout the UI).

                // Furthermore, those objects must be configured for RightToLeftLayout by the developer.
                // If the RightToLeftLayout is not set, we'll consider this a special property, and will leave alone.
                // This will enable "deviant" controls that might want to act differently.
                PropertyInfo rightToLeftPInfo = GetRightToLeftPInfo(obj);
                PropertyInfo rightToLeftLayoutPInfo = GetRightToLeftLayoutPInfo(obj);

                // Since the call is being made, this means this object has been configured for RightToLeft
                if ((rightToLeftPInfo != null) && (rightToLeftLayoutPInfo != null))
                {
                    if ((System.Windows.Forms.RightToLeft)rightToLeftPInfo.GetValue(obj, null) == System.Windows.Forms.RightToLeft.Yes)
                    {
                        rightToLeftLayoutPInfo.SetValue(obj, rightToLeft, null);
                    }
                }
            }
        }

        /// <summary>
        /// Caches the right to left P info.
        /// </summary>
        /// <param name="obj">Object to check for property info.</param>
        /// <returns>PropertyInfo</returns>
        private static PropertyInfo GetRightToLeftPInfo(object obj)
        {
            if (!rightToLeftPropInfo.ContainsKey(obj.GetType()))
            {
                PropertyInfo propInfo = obj.GetType().GetProperty("RightToLeft", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                rightToLeftPropInfo[obj.GetType()] = propInfo;
            }

            return rightToLeftPropInfo[obj.GetType()];
        }

        /// <summary>
        /// Caches the right to left layout P info.
        /// </summary>
        /// <param name="obj">Object to check for property.</param>
        /// <returns></returns>
        private static PropertyInfo GetRightToLeftLayoutPInfo(object obj)
        {
            if (!rightToLeftLayoutPropInfo.ContainsKey(obj.GetType()))
            {
                PropertyInfo propInfo = obj.GetType().GetProperty("RightToLeftLayout", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                rightToLeftLayoutPropInfo[obj.GetType()] = propInfo;
            }

            return rightToLeftLayoutPropInfo[obj.GetType()];
        }

        /// <summary>
        /// Generic guiObject text get and set methods. Uses reflection to call proper get and set based on the type of gui object passed in.
        /// Look for methods named "Text" and then applies translation on to it.
        /// </summary>
        /// <param name="guiObject">.Net object who's text is to be translated</param>
        private static void ApplyTranslation(object guiObject)
        {
            ApplyTranslation(guiObject, (Language)null, false);
        }

        #region R2 Control Check

        /// <summary>
        /// For r2Studio. Get Parant Form Name of objects. Will be having all values like "MDIParent", "Form", UserControl and etc. 
        /// For localization we need exact form name(not UserControl) to for all the objects inside the form.
        /// </summary>
        /// <param name="guiObject"></param>
        /// <returns></returns>
        private static string ParantFormName(object guiObject)
        {
            if (guiObject is UserControl)
                guiObject = ((UserControl)guiObject).ParentForm;
            else if (guiObject is ToolStripMenuItem)
            {
                guiObject = ((ToolStripMenuItem)guiObject).Owner;
                return ParantFormName(guiObject);
            }
            else if (guiObject is ToolStripDropDownMenu)
            {
                guiObject = ((ToolStripDropDownMenu)guiObject).OwnerItem;
                return ParantFormName(guiObject);
            }

            if (guiObject is Control)
            {
                Control ctrl = ((Control)guiObject);
                if (ctrl is Form)
                    return ctrl.Name;
                return ParantFormName(ctrl.Parent);
            }

            return null;
        }

        /// <summary>
        /// Translate a gui object
        /// </summary>
        /// <param name="guiObject"></param>
        /// <param name="altLangLookup"></param>
        /// <param name="isPreLogin"></param>
        private static void ApplyTranslation(object guiObject, Language altLangLookup, bool isPreLogin)
        {
            RegisterForToolTipPopups(guiObject);

            //Error message don't have a false for first char so can't check it.

            // Avoid trying to translate for all gui objects. ApplyTranslations is a server lookup so will degrade performance.
            if (IsObjectLocalizable(guiObject))
            {
                PropertyInfo textPI = GetTextProperty(guiObject);
                PropertyInfo displayTextPI = GetDisplayTextProperty(guiObject);
                string text = "";
                string languageText = "";

                // For ToolBase and PopupToolBase, textPI is the SharedProps property and serves
                // only as a non-null gate. The caption is read in HandleToolsText and written in
                // SetToolText, so textPI.SetValue must never run for tools.
                if (textPI != null) //if the object doesn't have the property maybe we want displaytext
                {
                    string accessibleDescriptionProp = "";
                    //Need to handle UltraToolbars and their tools separately. Translations are kept in the AccessibleDescription property
                    if (guiObject is ToolBase || guiObject is PopupToolBase)
                        HandleToolsText(guiObject, ref text, ref accessibleDescriptionProp);
                    else
                    {
                        //Translations are kept in the text property for most controls.
                        //But other objects like menu items, ultraListBox, Ultraprintpreview are treated differently
                        PropertyInfo accessibleDescriptionPI = GetAccessibleDescriptionProperty(guiObject);
                        if (accessibleDescriptionPI != null && accessibleDescriptionPI.GetValue(guiObject, null) != null)
                            accessibleDescriptionProp = accessibleDescriptionPI.GetValue(guiObject, null).ToString();

                        if (textPI.GetValue(guiObject, null) != null)
                        {
                            text = textPI.GetValue(guiObject, null).ToString();
                            // Strips '<' and '>' so bracketed captions are looked up without them.
                            text = RemoveWhiteSpace(text);
                        }
                    }
                    //if accesdiblity description flag is set we don't need to translate
                    if (text != "" && accessibleDescriptionProp != "localized")
                    {
                        // Before the login screen is initialized, the lookup passes isPreLogin and
                        // skips the punctuation retry. Afterwards isPreLogin is always false.
                        if (FirstTimeLoginInfo.DidIInitializeLoginScreen)
                        {
                            if (UserPreferenceContainer.getInstance().deLocalize)
                                languageText = "*" + text + "*";
                            else
                            {
                                // Data store attempts to Multiplex custom tables game name for 'languageText'
                                // here I will test to see if the text in languageText will be a singular word or a Proc - with names that contain spaces

                                languageText = RISDataStore.getInstance().getLanguageTag(languageKey, text, (string)null, altLangLookup, false);

                                // A lookup result starting with "<" triggers a retry without one
                                // leading or trailing ':' or '?', which is then re-attached. For
                                // example, "Patient Name:" is retried as "Patient Name" and
                                // returns its translation plus ":". Only one such character is
                                // stripped.
                                if (languageText.StartsWith("<") && text.EndsWith(":"))
                                {
                                    // Workaround
                                    languageText = RISDataStore.getInstance().getLanguageTag(languageKey, text.Substring(0, text.Length - 1).Trim(), (string)null, altLangLookup, false) + ":";
                                }
                                else if (languageText.StartsWith("<") && text.EndsWith("?"))
                                {
                                    // Workaround
                                    languageText = RISDataStore.getInstance().getLanguageTag(languageKey, text.Substring(0, text.Length - 1).Trim(), (string)null, altLangLookup, false) + "?";
                                }
                                else if (languageText.StartsWith("<") && text.StartsWith(":"))
                                {
                                    // Workaround
                                    languageText = ":" + RISDataStore.getInstance().getLanguageTag(languageKey, text.Substring(1).Trim(), (string)null, altLangLookup, false);
                                }
                                else if (languageText.StartsWith("<") && text.StartsWith("?"))
                                {
                                    // Workaround
                                    languageText = "?" + RISDataStore.getInstance().getLanguageTag(languageKey, text.Substring(1).Trim(), (string)null, altLangLookup, false);
                                }

                            }
                        }
                        else
                            // Initialize the language. Is only called one time per application logged in on this work station.
                            languageText = RISDataStore.getInstance().getLanguageTag(languageKey, text, (string)null, altLangLookup, isPreLogin);

                        // If this is a Toolbase that needs to set its caption
                        if (guiObject is ToolBase || guiObject is PopupToolBase)
                            SetToolText(guiObject, languageText);
                        else     //For other objects theypstill go through the original else
                            textPI.SetValue(guiObject, languageText, null);

                        //If we were able to translate, we're marking AccessibleDescription so it won't retranslate but only in cases when translations are done.
                        if (guiObject is ToolStripMenuItem
                            || guiObject is ToolStripLabel
                            || guiObject is ToolStripTextBox
                            || guiObject is ToolStripDropDownButton
                            || guiObject is ToolStripSplitButton
                            || guiObject is ToolStripButton)
                            ((ToolStripItem)guiObject).AccessibleDescription = "localized";

                        //Get the underlying Infragistics shared object, which is the right sharedProps obj
                        if (guiObject is ToolBase)
                            ((ToolBase)guiObject).SharedProps.AccessibleDescription = "localized";
                        if (guiObject is PopupToolBase)
                            ((PopupToolBase)guiObject).SharedProps.AccessibleDescription = "localized";
                    }
                }

                // there are no exceptions where an object has both a text and a displaytext
                // objects that don't have by text get translated here
                if (displayTextPI != null)
                {
                    if (displayTextPI.GetValue(guiObject, null) != null)
                    {
                        text = displayTextPI.GetValue(guiObject, null).ToString();
                        text = RemoveWhiteSpace(text);
                    }
                    if (text != "")
                    {
                        // This branch never retries on ':' or '?', and passes isPreLogin even
                        // after the login screen has been initialized.
                        if (FirstTimeLoginInfo.DidIInitializeLoginScreen)
                        {
                            if (UserPreferenceContainer.getInstance().deLocalize)
                                languageText = "*" + text + "*";
                            else
                                languageText = RISDataStore.getInstance().getLanguageTag(languageKey, text, (string)null, altLangLookup, isPreLogin);
                        }
                        else
                            // Initialize the language. Is only called one time per application logged in on this work station.
                            languageText = RISDataStore.getInstance().getLanguageTag(languageKey, text, (string)null, altLangLookup, isPreLogin);

                        displayTextPI.SetValue(guiObject, languageText, null);
                    }
                }
            }
        }


        /// <summary>
        /// Sets the tool text if the guiObject is UltraToolbase or UltraPopupToolbase
        /// </summary>
        /// <param name="guiObject"></param>
        /// <param name="localizedText"></param>
        private static void SetToolText(object guiObject, string localizedText)
        {
            ToolBase tb = guiObject as ToolBase;
            if (tb != null)
                tb.SharedProps.Caption = localizedText;
            PopupToolBase pTB = guiObject as PopupToolBase;
            if (pTB != null)
                pTB.SharedProps.Caption = localizedText;
        }

        /// <summary>
        /// Handle most of the texts for UltraToolbase and it's tools
        /// </summary>
        /// <param name="guiObject"></param>
        /// <param name="originalText"></param>
        /// <param name="accessibleDescription"></param>
        private static void HandleToolsText(object guiObject, ref string originalText, ref string accessibleDescription)
        {
            //Get the appropriate AccessibleDescription and text property.
            ToolBase tb = guiObject as ToolBase;
            if (tb != null)
            {
                accessibleDescription = tb.SharedProps.AccessibleDescription;
                originalText = tb.SharedProps.Caption;
                originalText = RemoveWhiteSpace(originalText);
            }
            PopupToolBase pTB = guiObject as PopupToolBase;
            if (pTB != null)
            {
                accessibleDescription = pTB.SharedProps.AccessibleDescription;
                originalText = tb.SharedProps.Caption;
                originalText = ((originalText == null) ? "" : RemoveWhiteSpace(originalText));
            }
        }


        /// <summary>
        /// RDPT Only Ultra Controls are handled for localization
        ///   - Ultra Toolbars are explicitly Intercepted for Translation because they do not
        ///   support the AccessibilityName Property. All Else rely on Accessibility Name to control Translation.
        ///  Need to ensure that translations only occur on a Forms Load not a components parent
        /// </summary>
        /// <param name="guiObject"></param>
        /// <returns></returns>
        private static bool IsObjectLocalizable(object guiObject)
        {
            PropertyInfo accessibleNamePI = null;
            if (!StudioTranslationFlag)
            {
                string strFormName = ParantFormName(guiObject);

                // Everything whose parent form is named "MainShell" is never translated unless
                // StudioTranslationFlag is set. ParantFormName walks up through parents, menu
                // owners and owner items.
                if (strFormName != null && strFormName.Equals("MainShell"))
                    return false;
            }

            // Controls read AccessibleName directly, so reflection is used only for non-Control
            // objects such as tools, menu items and ribbon tabs.
            if (!(guiObject is Control))
            {
                // We are getting AccessibleName for all controls. This is a performance issue. 
                // Avoid trying to translate for all gui objects. ApplyTranslations is a server lookup so will degrade performance.
                accessibleNamePI = GetAccessibleNameProperty(guiObject);
            }

            // Look for accessiblenames prefixed with "UI" for exposure to the translation utility
            // ALL Translateable classes must either implement the property AccessibleName or have special routines to handle them.
            if ((accessibleNamePI != null) || (guiObject is Control))
            {
                string value = null;

                if (guiObject is Control)
                    value = ((Control)guiObject).AccessibleName;
                // Handle RibbonTab separately. Its a UITypeEditor control and its AccessibleName setting get wiped out whenever we set its Tag property.
                else if (guiObject is RibbonTab)
                {
                    value = ((RibbonTab)guiObject).Settings.Tag as string;
                }
                // Handle ToolBase objects separately, need to treat its SharedProps as the true object
                else if (guiObject is ToolBase || guiObject is PopupToolBase)
                    value = GetToolAccessibleName(guiObject, value);
                else
                    value = (string)accessibleNamePI.GetValue(guiObject, null);

                // Localization Identiifer. Enables items to be prefaced with UI for localization indicating that *label*
                // UI is a convention for desktop applications.
                // Treat all standard RIS controls as Translateable
                if (value != null &&
                        ((value.StartsWith("UI") ||
                            value.StartsWith("Studio")||
                            value.ToLower().Equals("JustTranslate".ToLower())) &&
                            (!guiObject.GetType().ToString().Contains("ContextAware") || guiObject.GetType().ToString().Contains("ContextAwareCheckBox"))))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Handle the accessibility name different for accessibilityname of ToolBase. 
        /// </summary>
        /// <param name="guiObject"></param>
        /// <param name="accessibleName"></param>
        /// <returns></returns>
        private static string GetToolAccessibleName(object guiObject, string accessibleName)
        {
            ToolBase tb = guiObject as ToolBase;
            if (tb != null)
                accessibleName = tb.SharedProps.AccessibleName;
            PopupToolBase pTB = guiObject as PopupToolBase;
            if (pTB != null)
                accessibleName = pTB.SharedProps.AccessibleName;

            return accessibleName;
        }

        /// <summary>
        /// Register a tooltip for translate callback
        /// </summary>
        /// <param name="guiObject"></param>
        private static void RegisterForToolTipPopups(Object guiObject)
        {
            // Only forms and user controls own a components container holding ToolTips.
            if (!((guiObject is Form) || (guiObject is UserControl)))
                return;

            IContainer iContainer = null;
            if (guiObject is IComponents)
                iContainer = ((IComponents)guiObject).Components;
            else
            {
                // Types whose name contains "Ultra" and that do not implement IComponents are
                // skipped. Others are searched for the designer's private "components" field by
                // reflection.
                if (guiObject.GetType().Name.Contains("Ultra"))
                    return;
                FieldInfo componentsInfo = guiObject.GetType().GetField("components", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (componentsInfo != null)
                    iContainer = (IContainer)componentsInfo.GetValue(guiObject);
            }
            if (iContainer != null)
            {
                if (iContainer.Components != null)
                {
                    foreach (Object obj in iContainer.Components)
                    {
                        // Removing before adding keeps exactly one subscription when the same form
                        // is passed more than once.
                        if (obj is ToolTip)
                        {
                            ((ToolTip)obj).Popup -= new PopupEventHandler(GUIIntercept_Popup);
                            ((ToolTip)obj).Popup += new PopupEventHandler(GUIIntercept_Popup);

                            ((ToolTip)obj).Disposed -= new EventHandler(GUIIntercept_Disposed);
                            ((ToolTip)obj).Disposed += new EventHandler(GUIIntercept_Disposed);
                            // Only the first ToolTip in the container is hooked.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On dtoolip destroy remove the popup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void GUIIntercept_Disposed(object sender, EventArgs e)
        {
            ((ToolTip)sender).Disposed -= new EventHandler(GUIIntercept_Disposed);
            ((ToolTip)sender).Popup -= new PopupEventHandler(GUIIntercept_Popup);
            ((ToolTip)sender).Tag = null;
        }

        /// <summary>
        /// On tooltip popup translate the message for associated control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void GUIIntercept_Popup(object sender, PopupEventArgs e)
        {
            ToolTip defaultToolTip = (ToolTip)sender;
            Control control = e.AssociatedControl;
            // The per-tooltip cache lives in Tag and is cleared in GUIIntercept_Disposed. Until
            // then it keeps references to every control that showed a tooltip.
            if (defaultToolTip.Tag == null)
                defaultToolTip.Tag = new Dictionary<Control, string>();

            Dictionary<Control, string> originalToolTips = (Dictionary<Control, string>)defaultToolTip.Tag;

            //Show the tool tip with localized texts
            string text = defaultToolTip.GetToolTip(control).Trim();
            if (text.Length > 0 && IsObjectLocalizable(control))
            {
                // The Tag dictionary holds the translated text last set for each control. If the
                // current tooltip equals it, the tooltip is already translated and is left alone.
                // Any other text, such as a tooltip changed by the form, is looked up again.
                if (!(originalToolTips.ContainsKey(control) && originalToolTips[control].Equals(text)))
                {
                    // Uses the static languageKey as it stands at popup time, which is whatever
                    // the most recent BeforeGUIObjectDisplayed or ApplyTranslation call stored.
                    string languageText = RISDataStore.getInstance().getLanguageTag(languageKey, text, (string)null);
                    if (originalToolTips.ContainsKey(control))
                        originalToolTips[control] = languageText;
                    else
                        originalToolTips.Add(control, languageText);
                    defaultToolTip.SetToolTip(control, languageText);
                }
            }
        }

        #endregion


        /// <summary>
        /// SVC Interface. This interface is Deprecated. Still exists because it is in use within Study Class (r2 Only) that will
        /// not deliver until r2Studio
        /// </summary>
        /// <param name="text">The RIS Serviceinterace  (Deprecated) text that represents a key used for lookup to a localized string</param>
        /// <param name="objRef">a descriptor for the calling object</param>
        /// <returns>the localized string</returns>
        public static string ApplyTranslation(string text, string objRef)
        {
            // Load of these messages uses the interface that passes two strings.
            // This function is used to force loading of their tranlated priors to the message being used.
            if (!blnInit)
            {
                // The five server messages are translated only on the first call in the process. A
                // later change of language leaves them in the first language.
                blnInit = true; //Set to true first to avoid recursive loop.
                Velneto.RISr2.Datastore.WebReference.ServiceWse.ServerDownMsg = ApplyTranslation(Velneto.RISr2.Datastore.WebReference.ServiceWse.ServerDownMsg, (string)null, (Language)null);
                Velneto.RISr2.Datastore.WebReference.ServiceWse.ServerNeededMsg = ApplyTranslation(Velneto.RISr2.Datastore.WebReference.ServiceWse.ServerNeededMsg, (string)null, (Language)null);
                Velneto.RISr2.Datastore.WebReference.ServiceWse.ServerNeededCloseAppMsg = ApplyTranslation(Velneto.RISr2.Datastore.WebReference.ServiceWse.ServerNeededCloseAppMsg, (string)null, (Language)null);
                Velneto.RISr2.Datastore.WebReference.ServiceWse.ServerKickingUsersOut = ApplyTranslation(Velneto.RISr2.Datastore.WebReference.ServiceWse.ServerKickingUsersOut, (string)null, (Language)null);
                ServerIsOffLineMsg = ApplyTranslation(ServerIsOffLineMsg, (string)null, (Language)null);
            }
            return ApplyTranslation(text, objRef, (Language)null);
        }
        /// <summary>
        /// SVC Interface - Text only interface. Most of R2 uses this interface
        /// </summary>
        /// <param name="text">The text string being translated</param>
        /// <returns>the localized string</returns>
        public static string ApplyTranslation(string text)
        {
            // The first call through here also triggers the one-time translation of the server
            // messages.
            return ApplyTranslation(text, (string)null);
        }
        /// <summary>
        /// For r2Studio. We don't have to do translation for buttons (add,edit..) other than toolbar buttons
        /// </summary>
        /// <param name="text"></param>
        /// <param name="IsStudio"></param>
        /// <returns></returns>
        public static string ApplyTranslation(string text, bool IsStudio)
        {
            // Studio text is returned untranslated unless StudioTranslationFlag is set.
            if (IsStudio && !StudioTranslationFlag)
                return text;

            return ApplyTranslation(text);
        }

        /// <summary>
        /// SVC Interface - Text and Localization. This is the only method that directly calls
        /// into the server C++ side.
        /// All other calls feed into this.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="objRef"></param>
        /// <param name="altLangLookup"></param>
        /// <returns></returns>
        public static string ApplyTranslation(string text, string objRef, Language altLangLookup)
        {
            // a general failsafe for the UI. If we're not connected to the server, or some other fatal thing, we should do something intelligent instead 
            // of surfacing some annoying exception
            string rtString = text;
            string languageString = "";
            string restoredControlCharacters = "";

            // Avoid designer calling this code on the Control. 
            // Exception at InitializeComponent in the Designer
            if (DesignTime.Check)
            {
                return text;
            }

            // text must not be null. Trim runs outside the try block, so a null here throws to the
            // caller instead of falling back to text.
            string stringToTranslate = text.Trim();
            stringToTranslate = RemoveWhiteSpace(stringToTranslate);

            try
            {
                // A non-empty alternate lookup takes the key from its first LANGUAGE row.
                // Otherwise the key comes from user preferences.
                if (altLangLookup == null || altLangLookup.LANGUAGE.Count == 0)
                {
                    // This overwrites the static languageKey shared by the control-translation
                    // path and the tooltip popups. The last caller's key wins for both.
                    languageKey = getLanguageKey();
                }
                else
                {
                    languageKey = altLangLookup.LANGUAGE[0].LANGUAGE_KEY;
                }

                // deLocalize skips the server and wraps the untrimmed input, so "Save" becomes
                // "*Save*".
                if (UserPreferenceContainer.getInstance().deLocalize)
                {
                    languageString = "*" + rtString + "*";
                }
                else
                {
                    languageString = RISDataStore.getInstance().getLanguageTag(languageKey, stringToTranslate, objRef, altLangLookup, false);
                    if (languageString.StartsWith("<") && stringToTranslate.EndsWith(":"))
                    {
                        // Workaround
                        languageString = RISDataStore.getInstance().getLanguageTag(languageKey, stringToTranslate.Substring(0, stringToTranslate.Length - 1).Trim(), objRef, altLangLookup, false) + ":";
                    }
                    else if (languageString.StartsWith("<") && stringToTranslate.EndsWith("?"))
                    {
                        // Workaround
                        languageString = RISDataStore.getInstance().getLanguageTag(languageKey, stringToTranslate.Substring(0, stringToTranslate.Length - 1).Trim(), objRef, altLangLookup, false) + "?";
                    }
                    else if (languageString.StartsWith("<") && stringToTranslate.StartsWith(":"))
                    {
                        // Workaround
                        languageString = ":" + RISDataStore.getInstance().getLanguageTag(languageKey, stringToTranslate.Substring(1).Trim(), objRef, altLangLookup, false);
                    }
                    else if (languageString.StartsWith("<") && stringToTranslate.StartsWith("?"))
                    {
                        // Workaround
                        languageString = "?" + RISDataStore.getInstance().getLanguageTag(languageKey, stringToTranslate.Substring(1).Trim(), objRef, altLangLookup, false);
                    }

                }
                // If there are escape characters we need to put them back otherwise the MessageBox's
                // will be consolidated to the end of the message.

                // Turns literal backslash sequences from the language table into control
                // characters, for example "Line1\\nLine2" into "Line1" newline "Line2". This keeps
                // MessageBox line breaks where they belong.
                restoredControlCharacters = PutControlCharactersBack(languageString);
                // Exactly one space is restored on each side, however many were trimmed. "  Save "
                // comes back as " " + translation + " ".
                if (rtString.StartsWith(" "))
                {
                    restoredControlCharacters = " " + restoredControlCharacters;
                }
                if (rtString.EndsWith(" "))
                {
                    restoredControlCharacters += " ";
                }

            }
            catch (Exception)
            {
                // Any failure in the lookup, including a server that cannot be reached, returns
                // the caller's text unchanged.
                return text;
            }
            return restoredControlCharacters;
        }


        /// <summary>
        /// Returns PropertyInfo of the text property of the gui object 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static PropertyInfo GetTextProperty(object obj)
        {
            if (!(textPropInfo.ContainsKey(obj.GetType())))
            {
                // RibbonTab is a special case. It's a UITypeEditor Control, and is not localizable like the rest. Treat it differently.
                if (obj is RibbonTab)
                {
                    // UITypeEditor controls have their own version of "Text".
                    PropertyInfo propInfo = obj.GetType().GetProperty("Caption", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    textPropInfo[obj.GetType()] = propInfo;
                }
                else if (obj is ToolBase || obj is PopupToolBase)
                {
                    //For Infragistics controls the Text is always on the SharedProps
                    PropertyInfo iPI = obj.GetType().GetProperty("SharedProps", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    // Not cached; tools look up SharedProps again on every call.
                    return iPI;
                }
                else
                {
                    PropertyInfo propInfo = obj.GetType().GetProperty("Text", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    textPropInfo[obj.GetType()] = propInfo;
                }
            }
            return textPropInfo[obj.GetType()];
        }

        /// <summary>
        /// Returns PropertyInfo of the display text property of the gui object 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static PropertyInfo GetDisplayTextProperty(object obj)
        {
            if (!(displayTextPropInfo.ContainsKey(obj.GetType())))
            {
                PropertyInfo propInfo = obj.GetType().GetProperty("DisplayText", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                displayTextPropInfo[obj.GetType()] = propInfo;
            }
            return displayTextPropInfo[obj.GetType()];
        }

        /// <summary>
        /// Returns PropertyInfo of the Accessible Name property of the gui object 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static PropertyInfo GetAccessibleNameProperty(object obj)
        {
            if (!(accessibleNamePropInfo.ContainsKey(obj.GetType())))
            {
                // RibbonTab is a special case. It's a UITypeEditor Control, and is not localizable like the rest. Treat it differently.
                if (obj is RibbonTab)
                {
                    // UITypeEditor controls are not localizable like the rest. UITypeEditor controls have their own version of "Text", as in "Caption"
                    PropertyInfo propInfo = obj.GetType().GetProperty("Settings", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    // Not cached. For RibbonTab the Settings property only has to be non-null;
                    // IsObjectLocalizable reads the name from Settings.Tag directly.
                    return propInfo;
                }
                else if (obj is ToolBase || obj is PopupToolBase)
                {
                    //For Infragistics controls the AccessibilityName is always on the SharedProps
                    PropertyInfo iPI = obj.GetType().GetProperty("SharedProps", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    return iPI;
                }
                else
                {
                    PropertyInfo propInfo = obj.GetType().GetProperty("AccessibleName", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    accessibleNamePropInfo[obj.GetType()] = propInfo;
                }
            }
            return accessibleNamePropInfo[obj.GetType()];
        }

        /// <summary>
        /// Returns PropertyInfo of the Accessible Description property of the gui object 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static PropertyInfo GetAccessibleDescriptionProperty(object obj)
        {

            if (!(accessibleDescriptionPropInfo.ContainsKey(obj.GetType())))
            {
                PropertyInfo propInfo = obj.GetType().GetProperty("AccessibleDescription", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                accessibleDescriptionPropInfo[obj.GetType()] = propInfo;
            }
            return accessibleDescriptionPropInfo[obj.GetType()];
        }

        /// <summary>
        /// Removes only '&lt;' and '&gt;', not spaces: "&lt;Save&gt;" becomes "Save".
        /// </summary>
        private static string RemoveWhiteSpace(string displayedText)
        {
            StringBuilder sb = new StringBuilder(displayedText);
            sb.Replace("<", "");
            sb.Replace(">", "");
            return sb.ToString();
        }

        // Need to put the control characters back by converting them to escape characters " \n" which signify for control character " + "n".
        private static string PutControlCharactersBack(String displayedText)
        {
            StringBuilder sb = new StringBuilder(displayedText);
            sb.Replace("\\n", "\n");
            sb.Replace("\\r", "\r");
            sb.Replace("\\t", "\t");
            sb.Replace("\\r\\n", "\r\n");
            return sb.ToString();
        }
        #endregion Private Methods

        //The language code is really system wide, but this is the closest we can get
        //to the application until the factory implementation becomes singleton
        static private decimal getLanguageKey()
        {
            // Read fresh from preferences on every call, so a preference change applies to the
            // next screen shown.
            return UserPreferenceContainer.getInstance().LocalizationLanguageKey;
        }

        //The RTL code is really system wide, but this is the closest we can get
        //to the application until the factory implementation becomes singleton
        public static bool getRightToLeft()
        {
            return UserPreferenceContainer.getInstance().RightToLeftSetting;
        }
    }
}
