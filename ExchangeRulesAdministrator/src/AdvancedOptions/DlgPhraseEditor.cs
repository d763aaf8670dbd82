/*
 * Edits a copy of one ContentFilter: its phrase, its search type and whether the phrase is
 * removed. OK stays disabled while the phrase is blank, and clicking it writes the controls back
 * into Filter before the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ExchangeRulesLib;

namespace ExchangeRulesAdministrator.AdvancedOptions
{
    /// <summary>
    /// Modal dialog for one suppressing phrase: the phrase, where it is searched and whether it is
    /// removed from the message. It edits a copy; after OK the caller reads Filter.
    /// </summary>
    public class DlgPhraseEditor : Form
    {
        private TextBox m_wndTextPhrase;
        private ComboBox m_wndComboSearchType;
        private CheckBox m_wndCheckRemovePhrase;
        private Button m_wndButtonOk;
        private Button m_wndButtonCancel;

        /// <summary>
        /// Holds the clone, not the filter given to the constructor, so a Cancel leaves the
        /// caller's filter untouched.
        /// </summary>
        public ContentFilter Filter { get; private set; }

        public DlgPhraseEditor(ContentFilter filter)
        {
            InitializeComponent();

            Filter = filter.Clone();
            m_wndTextPhrase.Text = Filter.Phrase;
            // The items follow the order of ContentFilterSearchType's values.
            m_wndComboSearchType.SelectedIndex = (int)Filter.SearchType;
            m_wndCheckRemovePhrase.Checked = Filter.RemovePhrase;
            // Called once directly, so a filter that starts with an empty phrase opens with OK
            // disabled.
            UpdateControlsState(null, null);
        }

        private void UpdateControlsState(object sender, EventArgs e)
        {
            // A phrase of only spaces counts as empty, so "   " keeps OK disabled.
            m_wndButtonOk.Enabled = m_wndTextPhrase.Text.Trim().Length > 0;
        }

        private void m_wndButtonOk_Click(object sender, EventArgs e)
        {
            // This runs before the form closes, because the button's DialogResult is OK. The
            // phrase is stored trimmed, so " draft " becomes "draft".
            Filter.Phrase = m_wndTextPhrase.Text.Trim();
            // This is the inverse of the cast in the constructor, so it relies on the same item
            // order.
            Filter.SearchType = (ContentFilterSearchType)m_wndComboSearchType.SelectedIndex;
            Filter.RemovePhrase = m_wndCheckRemovePhrase.Checked;
        }

        private void InitializeComponent()
        {
            m_wndTextPhrase = new TextBox();
            m_wndComboSearchType = new ComboBox();
            m_wndCheckRemovePhrase = new CheckBox();
            m_wndButtonOk = new Button();
            m_wndButtonCancel = new Button();
            Label label1 = new Label();
            Label label2 = new Label();
            SuspendLayout();
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(12, 12);
            label1.Text = "&Phrase:";
            //
            // m_wndTextPhrase
            //
            m_wndTextPhrase.Location = new Point(15, 28);
            m_wndTextPhrase.Name = "m_wndTextPhrase";
            m_wndTextPhrase.Size = new Size(330, 21);
            m_wndTextPhrase.TabIndex = 0;
            m_wndTextPhrase.TextChanged += new EventHandler(UpdateControlsState);
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(12, 60);
            label2.Text = "&Search in:";
            //
            // m_wndComboSearchType
            //
            m_wndComboSearchType.DropDownStyle = ComboBoxStyle.DropDownList;
            m_wndComboSearchType.Items.AddRange(new object[] { "Message subject", "Message text", "Message subject and body" });
            m_wndComboSearchType.Location = new Point(15, 76);
            m_wndComboSearchType.Name = "m_wndComboSearchType";
            m_wndComboSearchType.Size = new Size(330, 21);
            m_wndComboSearchType.TabIndex = 1;
            //
            // m_wndCheckRemovePhrase
            //
            m_wndCheckRemovePhrase.AutoSize = true;
            m_wndCheckRemovePhrase.Location = new Point(15, 108);
            m_wndCheckRemovePhrase.Name = "m_wndCheckRemovePhrase";
            m_wndCheckRemovePhrase.TabIndex = 2;
            m_wndCheckRemovePhrase.Text = "&Remove the phrase from the message";
            //
            // m_wndButtonOk
            //
            m_wndButtonOk.DialogResult = DialogResult.OK;
            m_wndButtonOk.Location = new Point(189, 142);
            m_wndButtonOk.Name = "m_wndButtonOk";
            m_wndButtonOk.Size = new Size(75, 23);
            m_wndButtonOk.TabIndex = 3;
            m_wndButtonOk.Text = "OK";
            m_wndButtonOk.Click += new EventHandler(m_wndButtonOk_Click);
            //
            // m_wndButtonCancel
            //
            m_wndButtonCancel.DialogResult = DialogResult.Cancel;
            m_wndButtonCancel.Location = new Point(270, 142);
            m_wndButtonCancel.Name = "m_wndButtonCancel";
            m_wndButtonCancel.Size = new Size(75, 23);
            m_wndButtonCancel.TabIndex = 4;
            m_wndButtonCancel.Text = "Cancel";
            //
            // DlgPhraseEditor
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = m_wndButtonOk;
            CancelButton = m_wndButtonCancel;
            ClientSize = new Size(357, 177);
            Controls.AddRange(new Control[] { label1, m_wndTextPhrase, label2, m_wndComboSearchType, m_wndCheckRemovePhrase, m_wndButtonOk, m_wndButtonCancel });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgPhraseEditor";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Phrase";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
