/*
 * Shows the given time in a picker; pressing OK copies the chosen value into UserTime.
 */
using System;
using System.Windows.Forms;

namespace MiroZaClassLibrary
{
	public partial class MiroZaZeitEingabe : Form
	{
		public MiroZaZeitEingabe(DateTime time)
		{
			InitializeComponent();
			dTPTime.Value = time;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			UserTime = dTPTime.Value;
		}
	}
}
