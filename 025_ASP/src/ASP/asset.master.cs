/*
 * Partial page class extending main whose load handler performs no work.
 */
using System;

namespace ASP
{
		public partial class asset_master : main
		{
			private void Page_Load(object sender, EventArgs e)
			{
			}
		}
}
