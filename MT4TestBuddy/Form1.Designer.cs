namespace MT4TestBuddy
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.topmost_check = new System.Windows.Forms.CheckBox();
            this.grid1 = new SourceGrid.Grid();
            this.buy_button = new System.Windows.Forms.Button();
            this.sell_button = new System.Windows.Forms.Button();
            this.closeall_button = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.balance_label = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.equity_label = new System.Windows.Forms.Label();
            this.bid_label = new System.Windows.Forms.Label();
            this.ask_label = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pause_button = new System.Windows.Forms.Button();
            this.close_button = new System.Windows.Forms.Button();
            this.modify_button = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.sl_updown = new System.Windows.Forms.NumericUpDown();
            this.tp_updown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.ticket_label = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.type_label = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.price_label = new System.Windows.Forms.Label();
            this.price_updown = new System.Windows.Forms.NumericUpDown();
            this.type_dropdown = new System.Windows.Forms.ComboBox();
            this.clearsel_button = new System.Windows.Forms.Button();
            this.open_button = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.lot_updown = new System.Windows.Forms.NumericUpDown();
            this.chinese_button = new System.Windows.Forms.Button();
            this.english_button = new System.Windows.Forms.Button();
            this.continue_button = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.large_check = new System.Windows.Forms.CheckBox();
            this.small_check = new System.Windows.Forms.CheckBox();
            this.highpause_updown = new System.Windows.Forms.NumericUpDown();
            this.lowpause_updown = new System.Windows.Forms.NumericUpDown();
            this.change_check = new System.Windows.Forms.CheckBox();
            this.skipbar_button = new System.Windows.Forms.Button();
            this.cultureManager1 = new Infralution.Localization.CultureManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.sl_updown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tp_updown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.price_updown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lot_updown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highpause_updown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowpause_updown)).BeginInit();
            this.SuspendLayout();
            // 
            // topmost_check
            // 
            resources.ApplyResources(this.topmost_check, "topmost_check");
            this.topmost_check.Checked = true;
            this.topmost_check.CheckState = System.Windows.Forms.CheckState.Checked;
            this.topmost_check.Name = "topmost_check";
            this.topmost_check.UseVisualStyleBackColor = true;
            this.topmost_check.CheckedChanged += new System.EventHandler(this.topmost_check_CheckedChanged);
            // 
            // grid1
            // 
            this.grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid1.ColumnsCount = 7;
            this.grid1.FixedRows = 1;
            resources.ApplyResources(this.grid1, "grid1");
            this.grid1.Name = "grid1";
            this.grid1.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid1.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid1.TabStop = true;
            this.grid1.ToolTipText = "";
            // 
            // buy_button
            // 
            resources.ApplyResources(this.buy_button, "buy_button");
            this.buy_button.Name = "buy_button";
            this.buy_button.UseVisualStyleBackColor = true;
            this.buy_button.Click += new System.EventHandler(this.buy_button_Click);
            // 
            // sell_button
            // 
            resources.ApplyResources(this.sell_button, "sell_button");
            this.sell_button.Name = "sell_button";
            this.sell_button.UseVisualStyleBackColor = true;
            this.sell_button.Click += new System.EventHandler(this.sell_button_Click);
            // 
            // closeall_button
            // 
            resources.ApplyResources(this.closeall_button, "closeall_button");
            this.closeall_button.Name = "closeall_button";
            this.closeall_button.UseVisualStyleBackColor = true;
            this.closeall_button.Click += new System.EventHandler(this.closeall_button_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // balance_label
            // 
            resources.ApplyResources(this.balance_label, "balance_label");
            this.balance_label.Name = "balance_label";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // equity_label
            // 
            resources.ApplyResources(this.equity_label, "equity_label");
            this.equity_label.Name = "equity_label";
            // 
            // bid_label
            // 
            resources.ApplyResources(this.bid_label, "bid_label");
            this.bid_label.Name = "bid_label";
            // 
            // ask_label
            // 
            resources.ApplyResources(this.ask_label, "ask_label");
            this.ask_label.Name = "ask_label";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // pause_button
            // 
            resources.ApplyResources(this.pause_button, "pause_button");
            this.pause_button.Name = "pause_button";
            this.pause_button.UseVisualStyleBackColor = true;
            this.pause_button.Click += new System.EventHandler(this.pause_button_Click);
            // 
            // close_button
            // 
            resources.ApplyResources(this.close_button, "close_button");
            this.close_button.Name = "close_button";
            this.close_button.UseVisualStyleBackColor = true;
            this.close_button.Click += new System.EventHandler(this.close_button_Click);
            // 
            // modify_button
            // 
            resources.ApplyResources(this.modify_button, "modify_button");
            this.modify_button.Name = "modify_button";
            this.modify_button.UseVisualStyleBackColor = true;
            this.modify_button.Click += new System.EventHandler(this.modify_button_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // sl_updown
            // 
            resources.ApplyResources(this.sl_updown, "sl_updown");
            this.sl_updown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.sl_updown.Name = "sl_updown";
            this.sl_updown.DoubleClick += new System.EventHandler(this.updown_DoubleClick);
            // 
            // tp_updown
            // 
            resources.ApplyResources(this.tp_updown, "tp_updown");
            this.tp_updown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.tp_updown.Name = "tp_updown";
            this.tp_updown.DoubleClick += new System.EventHandler(this.updown_DoubleClick);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // ticket_label
            // 
            resources.ApplyResources(this.ticket_label, "ticket_label");
            this.ticket_label.Name = "ticket_label";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // type_label
            // 
            resources.ApplyResources(this.type_label, "type_label");
            this.type_label.Name = "type_label";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // price_label
            // 
            resources.ApplyResources(this.price_label, "price_label");
            this.price_label.Name = "price_label";
            // 
            // price_updown
            // 
            resources.ApplyResources(this.price_updown, "price_updown");
            this.price_updown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.price_updown.Name = "price_updown";
            this.price_updown.DoubleClick += new System.EventHandler(this.price_updown_DoubleClick);
            // 
            // type_dropdown
            // 
            this.type_dropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.type_dropdown.FormattingEnabled = true;
            this.type_dropdown.Items.AddRange(new object[] {
            resources.GetString("type_dropdown.Items"),
            resources.GetString("type_dropdown.Items1"),
            resources.GetString("type_dropdown.Items2"),
            resources.GetString("type_dropdown.Items3"),
            resources.GetString("type_dropdown.Items4"),
            resources.GetString("type_dropdown.Items5")});
            resources.ApplyResources(this.type_dropdown, "type_dropdown");
            this.type_dropdown.Name = "type_dropdown";
            this.type_dropdown.SelectedIndexChanged += new System.EventHandler(this.type_dropdown_SelectedIndexChanged);
            // 
            // clearsel_button
            // 
            resources.ApplyResources(this.clearsel_button, "clearsel_button");
            this.clearsel_button.Name = "clearsel_button";
            this.clearsel_button.UseVisualStyleBackColor = true;
            this.clearsel_button.Click += new System.EventHandler(this.clearsel_button_Click);
            // 
            // open_button
            // 
            resources.ApplyResources(this.open_button, "open_button");
            this.open_button.Name = "open_button";
            this.open_button.UseVisualStyleBackColor = true;
            this.open_button.Click += new System.EventHandler(this.open_button_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // lot_updown
            // 
            this.lot_updown.DecimalPlaces = 1;
            this.lot_updown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            resources.ApplyResources(this.lot_updown, "lot_updown");
            this.lot_updown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.lot_updown.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.lot_updown.Name = "lot_updown";
            this.lot_updown.Value = new decimal(new int[] { 1, 0, 0, 65536 });
            // 
            // chinese_button
            // 
            resources.ApplyResources(this.chinese_button, "chinese_button");
            this.chinese_button.Name = "chinese_button";
            this.chinese_button.UseVisualStyleBackColor = true;
            this.chinese_button.Click += new System.EventHandler(this.chinese_button_Click);
            // 
            // english_button
            // 
            resources.ApplyResources(this.english_button, "english_button");
            this.english_button.Name = "english_button";
            this.english_button.UseVisualStyleBackColor = true;
            this.english_button.Click += new System.EventHandler(this.english_button_Click);
            // 
            // continue_button
            // 
            resources.ApplyResources(this.continue_button, "continue_button");
            this.continue_button.Name = "continue_button";
            this.continue_button.UseVisualStyleBackColor = true;
            this.continue_button.Click += new System.EventHandler(this.continue_button_Click);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // linkLabel2
            // 
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.TabStop = true;
            this.linkLabel2.UseCompatibleTextRendering = true;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // large_check
            // 
            resources.ApplyResources(this.large_check, "large_check");
            this.large_check.Name = "large_check";
            this.large_check.UseVisualStyleBackColor = true;
            this.large_check.CheckedChanged += new System.EventHandler(this.pausecheck_checked);
            // 
            // small_check
            // 
            resources.ApplyResources(this.small_check, "small_check");
            this.small_check.Name = "small_check";
            this.small_check.UseVisualStyleBackColor = true;
            this.small_check.CheckedChanged += new System.EventHandler(this.pausecheck_checked);
            // 
            // highpause_updown
            // 
            resources.ApplyResources(this.highpause_updown, "highpause_updown");
            this.highpause_updown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.highpause_updown.Name = "highpause_updown";
            this.highpause_updown.DoubleClick += new System.EventHandler(this.updown_DoubleClick);
            this.highpause_updown.ValueChanged += new System.EventHandler(this.pausecheck_checked);
            // 
            // lowpause_updown
            // 
            resources.ApplyResources(this.lowpause_updown, "lowpause_updown");
            this.lowpause_updown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.lowpause_updown.Name = "lowpause_updown";
            this.lowpause_updown.DoubleClick += new System.EventHandler(this.updown_DoubleClick);
            this.lowpause_updown.ValueChanged += new System.EventHandler(this.pausecheck_checked);
            // 
            // change_check
            // 
            resources.ApplyResources(this.change_check, "change_check");
            this.change_check.Name = "change_check";
            this.change_check.UseVisualStyleBackColor = true;
            this.change_check.CheckedChanged += new System.EventHandler(this.pausecheck_checked);
            // 
            // skipbar_button
            // 
            resources.ApplyResources(this.skipbar_button, "skipbar_button");
            this.skipbar_button.Name = "skipbar_button";
            this.skipbar_button.UseVisualStyleBackColor = true;
            this.skipbar_button.Click += new System.EventHandler(this.skipbar_button_Click);
            // 
            // cultureManager1
            // 
            this.cultureManager1.ManagedControl = this;
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.skipbar_button);
            this.Controls.Add(this.change_check);
            this.Controls.Add(this.lowpause_updown);
            this.Controls.Add(this.highpause_updown);
            this.Controls.Add(this.small_check);
            this.Controls.Add(this.large_check);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.continue_button);
            this.Controls.Add(this.english_button);
            this.Controls.Add(this.chinese_button);
            this.Controls.Add(this.lot_updown);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.open_button);
            this.Controls.Add(this.clearsel_button);
            this.Controls.Add(this.type_dropdown);
            this.Controls.Add(this.price_updown);
            this.Controls.Add(this.price_label);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.type_label);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.ticket_label);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tp_updown);
            this.Controls.Add(this.sl_updown);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.modify_button);
            this.Controls.Add(this.close_button);
            this.Controls.Add(this.pause_button);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ask_label);
            this.Controls.Add(this.bid_label);
            this.Controls.Add(this.equity_label);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.balance_label);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.closeall_button);
            this.Controls.Add(this.sell_button);
            this.Controls.Add(this.buy_button);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.topmost_check);
            this.Name = "Form1";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.sl_updown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tp_updown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.price_updown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lot_updown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highpause_updown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowpause_updown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox topmost_check;
        private SourceGrid.Grid grid1;
        private System.Windows.Forms.Button buy_button;
        private System.Windows.Forms.Button sell_button;
        private System.Windows.Forms.Button closeall_button;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label balance_label;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label equity_label;
        private System.Windows.Forms.Label bid_label;
        private System.Windows.Forms.Label ask_label;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button pause_button;
        private System.Windows.Forms.Button close_button;
        private System.Windows.Forms.Button modify_button;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown sl_updown;
        private System.Windows.Forms.NumericUpDown tp_updown;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label ticket_label;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label type_label;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label price_label;
        private System.Windows.Forms.NumericUpDown price_updown;
        private System.Windows.Forms.ComboBox type_dropdown;
        private System.Windows.Forms.Button clearsel_button;
        private System.Windows.Forms.Button open_button;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown lot_updown;
        private System.Windows.Forms.Button chinese_button;
        private System.Windows.Forms.Button english_button;
        private Infralution.Localization.CultureManager cultureManager1;
        private System.Windows.Forms.Button continue_button;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.CheckBox large_check;
        private System.Windows.Forms.CheckBox small_check;
        private System.Windows.Forms.NumericUpDown lowpause_updown;
        private System.Windows.Forms.NumericUpDown highpause_updown;
        private System.Windows.Forms.CheckBox change_check;
        private System.Windows.Forms.Button skipbar_button;
    }
}
