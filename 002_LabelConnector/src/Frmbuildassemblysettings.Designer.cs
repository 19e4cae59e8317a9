namespace LabelConnector
{
    partial class Frmbuildassemblysettings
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frmbuildassemblysettings));
            this.LstTemplateavailable = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnLoadTemp = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.LstTemplateSelected = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.MacroLists = new System.Windows.Forms.ComboBox();
            this.btnremoveall = new System.Windows.Forms.Button();
            this.btnaddall = new System.Windows.Forms.Button();
            this.btnremove = new System.Windows.Forms.Button();
            this.btnadd = new System.Windows.Forms.Button();
            this.DGqtychange = new System.Windows.Forms.DataGridView();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Update = new System.Windows.Forms.Button();
            this.macroDelete = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGqtychange)).BeginInit();
            this.SuspendLayout();
            // 
            // LstTemplateavailable
            // 
            this.LstTemplateavailable.FormattingEnabled = true;
            this.LstTemplateavailable.Location = new System.Drawing.Point(6, 23);
            this.LstTemplateavailable.Name = "LstTemplateavailable";
            this.LstTemplateavailable.Size = new System.Drawing.Size(262, 199);
            this.LstTemplateavailable.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnLoadTemp);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.MacroLists);
            this.groupBox1.Controls.Add(this.btnremoveall);
            this.groupBox1.Controls.Add(this.btnaddall);
            this.groupBox1.Controls.Add(this.btnremove);
            this.groupBox1.Controls.Add(this.btnadd);
            this.groupBox1.Location = new System.Drawing.Point(102, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(685, 313);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Macro Templates";
            // 
            // btnLoadTemp
            // 
            this.btnLoadTemp.Location = new System.Drawing.Point(20, 41);
            this.btnLoadTemp.Name = "btnLoadTemp";
            this.btnLoadTemp.Size = new System.Drawing.Size(127, 23);
            this.btnLoadTemp.TabIndex = 9;
            this.btnLoadTemp.Text = "Load Templates";
            this.btnLoadTemp.UseVisualStyleBackColor = true;
            this.btnLoadTemp.Click += new System.EventHandler(this.btnLoadTemp_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(180, 43);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "Edit/Delete for Macros :";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.LstTemplateSelected);
            this.groupBox3.Location = new System.Drawing.Point(414, 79);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(265, 225);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Selected Templates";
            // 
            // LstTemplateSelected
            // 
            this.LstTemplateSelected.FormattingEnabled = true;
            this.LstTemplateSelected.Location = new System.Drawing.Point(7, 22);
            this.LstTemplateSelected.Name = "LstTemplateSelected";
            this.LstTemplateSelected.Size = new System.Drawing.Size(253, 199);
            this.LstTemplateSelected.TabIndex = 1;
            this.LstTemplateSelected.SelectedIndexChanged += new System.EventHandler(this.LstTemplateSelected_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.LstTemplateavailable);
            this.groupBox2.Location = new System.Drawing.Point(6, 79);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(274, 225);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Available Templates";
            // 
            // MacroLists
            // 
            this.MacroLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MacroLists.FormattingEnabled = true;
            this.MacroLists.Location = new System.Drawing.Point(346, 43);
            this.MacroLists.Margin = new System.Windows.Forms.Padding(2);
            this.MacroLists.Name = "MacroLists";
            this.MacroLists.Size = new System.Drawing.Size(150, 21);
            this.MacroLists.TabIndex = 7;
            this.MacroLists.SelectedIndexChanged += new System.EventHandler(this.MacroLists_SelectedIndexChanged);
            // 
            // btnremoveall
            // 
            this.btnremoveall.Location = new System.Drawing.Point(312, 260);
            this.btnremoveall.Name = "btnremoveall";
            this.btnremoveall.Size = new System.Drawing.Size(70, 37);
            this.btnremoveall.TabIndex = 5;
            this.btnremoveall.Text = "<<";
            this.btnremoveall.UseVisualStyleBackColor = true;
            this.btnremoveall.Click += new System.EventHandler(this.button4_Click);
            // 
            // btnaddall
            // 
            this.btnaddall.Location = new System.Drawing.Point(312, 155);
            this.btnaddall.Name = "btnaddall";
            this.btnaddall.Size = new System.Drawing.Size(70, 37);
            this.btnaddall.TabIndex = 4;
            this.btnaddall.Text = ">>";
            this.btnaddall.UseVisualStyleBackColor = true;
            this.btnaddall.Click += new System.EventHandler(this.btnaddall_Click);
            // 
            // btnremove
            // 
            this.btnremove.Location = new System.Drawing.Point(312, 207);
            this.btnremove.Name = "btnremove";
            this.btnremove.Size = new System.Drawing.Size(70, 36);
            this.btnremove.TabIndex = 3;
            this.btnremove.Text = "<";
            this.btnremove.UseVisualStyleBackColor = true;
            this.btnremove.Click += new System.EventHandler(this.btnremove_Click);
            // 
            // btnadd
            // 
            this.btnadd.Location = new System.Drawing.Point(312, 103);
            this.btnadd.Name = "btnadd";
            this.btnadd.Size = new System.Drawing.Size(70, 36);
            this.btnadd.TabIndex = 2;
            this.btnadd.Text = ">";
            this.btnadd.UseVisualStyleBackColor = true;
            this.btnadd.Click += new System.EventHandler(this.btnadd_Click);
            // 
            // DGqtychange
            // 
            this.DGqtychange.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGqtychange.Location = new System.Drawing.Point(102, 370);
            this.DGqtychange.Name = "DGqtychange";
            this.DGqtychange.RowHeadersWidth = 51;
            this.DGqtychange.Size = new System.Drawing.Size(685, 223);
            this.DGqtychange.TabIndex = 2;
            this.DGqtychange.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DGqtychange_EditingControlShowing);
            this.DGqtychange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DGqtychange_KeyPress);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(688, 340);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Add To Macro";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(658, 607);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Save";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(554, 609);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(100, 20);
            this.txtFolder.TabIndex = 5;
            this.txtFolder.TextChanged += new System.EventHandler(this.txtFolder_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(482, 614);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Macro Name:";
            // 
            // Update
            // 
            this.Update.Location = new System.Drawing.Point(566, 618);
            this.Update.Margin = new System.Windows.Forms.Padding(2);
            this.Update.Name = "Update";
            this.Update.Size = new System.Drawing.Size(75, 23);
            this.Update.TabIndex = 8;
            this.Update.Text = "Update";
            this.Update.UseVisualStyleBackColor = true;
            this.Update.Visible = false;
            this.Update.Click += new System.EventHandler(this.Update_Click);
            // 
            // macroDelete
            // 
            this.macroDelete.Location = new System.Drawing.Point(658, 618);
            this.macroDelete.Margin = new System.Windows.Forms.Padding(2);
            this.macroDelete.Name = "macroDelete";
            this.macroDelete.Size = new System.Drawing.Size(75, 23);
            this.macroDelete.TabIndex = 9;
            this.macroDelete.Text = "Delete";
            this.macroDelete.UseVisualStyleBackColor = true;
            this.macroDelete.Visible = false;
            this.macroDelete.Click += new System.EventHandler(this.macroDelete_Click);
            // 
            // Frmbuildassemblysettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 672);
            this.Controls.Add(this.macroDelete);
            this.Controls.Add(this.Update);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.DGqtychange);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Frmbuildassemblysettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Frmbuildassemblysettings";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frmbuildassemblysettings_FormClosed);
            this.Load += new System.EventHandler(this.Frmbuildassemblysettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DGqtychange)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox LstTemplateavailable;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox LstTemplateSelected;
        private System.Windows.Forms.Button btnremoveall;
        private System.Windows.Forms.Button btnaddall;
        private System.Windows.Forms.Button btnremove;
        private System.Windows.Forms.Button btnadd;
        private System.Windows.Forms.DataGridView DGqtychange;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Label label1;
        private new System.Windows.Forms.Button Update;
        private System.Windows.Forms.ComboBox MacroLists;
        private System.Windows.Forms.Button macroDelete;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnLoadTemp;
    }
}
