namespace MiroZaClassLibrary
{
	partial class MiroZaZeitEingabe
	{
		/// <summary>
		///  Wird vom Designer verwendet - diesem Wert soll nichts hinzugefügt werden.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		///  Setzt alle verwendeten Ressourcen frei.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		///  Erforderliche Methode für die Designerunterstützung
		///  Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiroZaZeitEingabe));
			this.buttonOK = new System.Windows.Forms.Button();
			this.lZeit = new System.Windows.Forms.Label();
			this.dTPTime = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(83, 62);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// lZeit
			// 
			this.lZeit.AutoSize = true;
			this.lZeit.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lZeit.Location = new System.Drawing.Point(9, 22);
			this.lZeit.Name = "lZeit";
			this.lZeit.Size = new System.Drawing.Size(67, 17);
			this.lZeit.TabIndex = 20;
			this.lZeit.Text = "Zeitpunkt";
			// 
			// dTPTime
			// 
			this.dTPTime.CustomFormat = "dd.MM.yyyy, HH:mm";
			this.dTPTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dTPTime.Location = new System.Drawing.Point(83, 22);
			this.dTPTime.Name = "dTPTime";
			this.dTPTime.ShowUpDown = true;
			this.dTPTime.Size = new System.Drawing.Size(130, 20);
			this.dTPTime.TabIndex = 21;
			// 
			// MiroZaZeitEingabe
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(243, 97);
			this.ControlBox = false;
			this.Controls.Add(this.dTPTime);
			this.Controls.Add(this.lZeit);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MiroZaZeitEingabe";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Zeit-Eingabe";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button buttonOK;
		public System.DateTime UserTime;
		private System.Windows.Forms.Label lZeit;
		public System.Windows.Forms.DateTimePicker dTPTime;
	}
}
