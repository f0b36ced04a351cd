namespace Velneto.RISr2.velvoNor.Controls.MultiSelect
{
    partial class MultiSelectControlExtendedColumns
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
       
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            ((System.ComponentModel.ISupportInitialize)(this.ugbAvailableItems)).BeginInit();
            this.ugbAvailableItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugAvailableItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbSelectedItems)).BeginInit();
            this.ugbSelectedItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugSelectedItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSelected)).BeginInit();
            this.SuspendLayout();

            // 
            // ugAvailableItems
            // 
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugAvailableItems.DisplayLayout.Appearance = appearance8;
            ultraGridBand1.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand2.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            this.ugAvailableItems.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ugAvailableItems.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.ugAvailableItems.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugAvailableItems.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ugAvailableItems.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugAvailableItems.DisplayLayout.MaxColScrollRegions = 1;
            this.ugAvailableItems.DisplayLayout.MaxRowScrollRegions = 1;
            this.ugAvailableItems.DisplayLayout.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugAvailableItems.DisplayLayout.Override.ActiveCellAppearance = appearance23;
            appearance17.BackColor = System.Drawing.SystemColors.Highlight;
            appearance17.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugAvailableItems.DisplayLayout.Override.ActiveRowAppearance = appearance17;
            this.ugAvailableItems.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugAvailableItems.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugAvailableItems.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            this.ugAvailableItems.DisplayLayout.Override.CardAreaAppearance = appearance29;
            appearance32.BorderColor = System.Drawing.Color.Silver;
            appearance32.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugAvailableItems.DisplayLayout.Override.CellAppearance = appearance32;
            this.ugAvailableItems.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ugAvailableItems.DisplayLayout.Override.CellPadding = 0;
            this.ugAvailableItems.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance34.BackColor = System.Drawing.SystemColors.Control;
            appearance34.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance34.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance34.BorderColor = System.Drawing.SystemColors.Window;
            this.ugAvailableItems.DisplayLayout.Override.GroupByRowAppearance = appearance34;
            appearance37.TextHAlignAsString = "Left";
            this.ugAvailableItems.DisplayLayout.Override.HeaderAppearance = appearance37;
            this.ugAvailableItems.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugAvailableItems.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance42.BackColor = System.Drawing.SystemColors.Window;
            appearance42.BorderColor = System.Drawing.Color.Silver;
            this.ugAvailableItems.DisplayLayout.Override.RowAppearance = appearance42;
            this.ugAvailableItems.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance40.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugAvailableItems.DisplayLayout.Override.TemplateAddRowAppearance = appearance40;
            this.ugAvailableItems.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ugAvailableItems.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugAvailableItems.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugAvailableItems.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugAvailableItems_InitializeLayout);
            // 
            // ugSelectedItems
            // 
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugSelectedItems.DisplayLayout.Appearance = appearance4;
            ultraGridBand3.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand4.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            this.ugSelectedItems.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.ugSelectedItems.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.ugSelectedItems.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugSelectedItems.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ugSelectedItems.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugSelectedItems.DisplayLayout.MaxColScrollRegions = 1;
            this.ugSelectedItems.DisplayLayout.MaxRowScrollRegions = 1;
            this.ugSelectedItems.DisplayLayout.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugSelectedItems.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugSelectedItems.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ugSelectedItems.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugSelectedItems.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugSelectedItems.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ugSelectedItems.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugSelectedItems.DisplayLayout.Override.CellAppearance = appearance10;
            this.ugSelectedItems.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ugSelectedItems.DisplayLayout.Override.CellPadding = 0;
            this.ugSelectedItems.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.ugSelectedItems.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance19.TextHAlignAsString = "Left";
            this.ugSelectedItems.DisplayLayout.Override.HeaderAppearance = appearance19;
            this.ugSelectedItems.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugSelectedItems.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            this.ugSelectedItems.DisplayLayout.Override.RowAppearance = appearance18;
            this.ugSelectedItems.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugSelectedItems.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugSelectedItems.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
            appearance21.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugSelectedItems.DisplayLayout.Override.TemplateAddRowAppearance = appearance21;
            this.ugSelectedItems.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugSelectedItems.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugSelectedItems.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugSelectedItems_InitializeLayout);
            // 
            // MultiSelectControlExtendedColumns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MultiSelectControlExtendedColumns";
            ((System.ComponentModel.ISupportInitialize)(this.ugbAvailableItems)).EndInit();
            this.ugbAvailableItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugAvailableItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbSelectedItems)).EndInit();
            this.ugbSelectedItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugSelectedItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSelected)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
