/*
 * Checks that GUIIntercept replaces the texts of controls that carry an AccessibleName with
 * language 2's translations, and mirrors the layout for a right-to-left user. It also checks the
 * fallbacks when a tag is missing, de-localizing is on, the data folder is gone, or the language
 * has no tags. The constructor writes the LANGUAGE and LANGUAGE_TAG tables, logs in as ANN and
 * sets her language and direction on the preference singleton. Dispose puts those preferences
 * back, so that later tests in the collection start from key 0 and left-to-right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Login
{
    /// <summary>Language 2 translates "Save" and "Patient Name"; ANN reads it right to left.</summary>
    [Collection("RIS data folder")]
    public class TranslationTests : LoginData
    {
        public TranslationTests()
        {
            Language lang = Table(new Language(), "LANGUAGE", "LANGUAGE_KEY,LANGUAGE", 2m, "Français");
            // Each tag row pairs language key 2 with an object reference, the source text and its
            // translation.
            Store(Table(lang, "LANGUAGE_TAG", "LANGUAGE_KEY,OBJECT_REF,TEXT,TRANSLATION", 2m, "Save", "Save", "Enregistrer", 2m, "Patient Name", "Patient Name", "Nom du patient"));
            LogIn("ann", "Secret1");
            UserPreferenceContainer.getInstance().LocalizationLanguageKey = 2;
            UserPreferenceContainer.getInstance().RightToLeftSetting = true;
        }

        public override void Dispose()
        {
            UserPreferenceContainer.getInstance().LocalizationLanguageKey = 0;
            UserPreferenceContainer.getInstance().RightToLeftSetting = false;
            UserPreferenceContainer.getInstance().deLocalize = false;
            base.Dispose();
        }

        [Fact]
        public void ScreenTextsComeFromTheUsersLanguageAndTheLayoutIsMirrored()
        {
            Form form = new Form { RightToLeft = RightToLeft.Yes };
            Button save = new Button { AccessibleName = "UI.Orders.Save", Text = "Save" };
            Label name = new Label { AccessibleName = "UI.Orders.Name", Text = "Patient Name:" };
            Label plain = new Label { Text = "Save" };
            foreach (object o in new object[] { form, save, name, plain })
                GUIIntercept.BeforeGUIObjectDisplayed(o);
            Assert.Equal("Enregistrer", save.Text);
            // The colon after the text survives, so "Patient Name:" matches the "Patient Name" tag
            // and becomes "Nom du patient:".
            Assert.Equal("Nom du patient:", name.Text);
            // The plain label has no AccessibleName, so its text stays as it is even though "Save"
            // has a tag.
            Assert.Equal("Save", plain.Text);
            Assert.True(form.RightToLeftLayout);

            Panel panel = new Panel { Size = new Size(400, 100) };
            Button ok = new Button { Location = new Point(10, 5), Size = new Size(100, 25), Anchor = AnchorStyles.Top | AnchorStyles.Left };
            panel.Controls.Add(ok);
            MirrorHelper.Mirror(panel);
            // The button is reflected inside the panel's width: 400 - 10 - 100 = 290. Its Left
            // anchor swaps to Right.
            Assert.Equal(290, ok.Left);
            Assert.Equal(AnchorStyles.Top | AnchorStyles.Right, ok.Anchor);
        }

        [Fact]
        public void TranslationFallsBack()
        {
            Assert.Equal("<Cancel>", GUIIntercept.ApplyTranslation("Cancel"));   // the server's mark of a missing tag
            UserPreferenceContainer.getInstance().deLocalize = true;
            // With deLocalize on, the text comes back wrapped in asterisks instead of being
            // translated.
            Assert.Equal("*Save*", GUIIntercept.ApplyTranslation("Save"));
            UserPreferenceContainer.getInstance().deLocalize = false;

            // With an empty RIS_DATA_FOLDER, ApplyTranslation returns its input unchanged. The
            // folder is restored before the next check.
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", "");   // server gone: the text itself
            Assert.Equal("Save", GUIIntercept.ApplyTranslation("Save"));
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", Folder);

            // Key 0 has no LANGUAGE_TAG rows, so the text comes back as it is.
            UserPreferenceContainer.getInstance().LocalizationLanguageKey = 0;   // a language with no tags
            Assert.Equal("Save", GUIIntercept.ApplyTranslation("Save"));
        }
    }
}
