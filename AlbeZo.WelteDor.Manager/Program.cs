using System;
using System.Drawing;
using System.Windows.Forms;

using AlbeZo.WelteDor.Engine.Managers;

namespace AlbeZo.WelteDor.Manager
{
	/// <summary>
	/// Starts the Manager: an MDI parent window holding its two screens.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Form parent = new Form();
			parent.Text = "WelteDor Manager";
			parent.IsMdiContainer = true;
			parent.Size = new Size(1300, 520);
			WindowManager.MdiParent = parent;

			parent.Load += delegate
			{
				RatingPolicies ratingPolicies = new RatingPolicies();
				ManualNewGame manualNewGame = new ManualNewGame();
				// Side by side, so neither screen hides the other (Rating Policies opens maximized).
				ratingPolicies.WindowState = FormWindowState.Normal;
				WindowManager.AddWindow(ratingPolicies);
				WindowManager.AddWindow(manualNewGame);
				ratingPolicies.Location = new Point(0, 0);
				manualNewGame.Location = new Point(ratingPolicies.Width, 0);
			};
			Application.Run(parent);
		}
	}
}
