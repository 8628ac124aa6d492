/*
 * Builds a Base64 token from license details into Querystring for the page markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models;
using LS.Models.ConfigFiles;
using System.Text;
using LS.Models.App_Code.Authorization;
using LS.Models.Asset;
using LS.Models.Co_Management;
using LS.Models.Helpdesk;
using LS.WS.Exclude;
using LS.WS.Insert;
using LS.Security;
using LS.WS;
using LS.WS.Misc;
using LS.Models.Licensing;
using LS.UxControls;
using LS.WS.Reporting;
using ZXing;
using ZXing.QrCode;
using System.Drawing.Imaging;
using LS.WS.OptionsSysConfig;
using LS.Controllers;
using LS.Enums;

public partial class EmailCapture : LS.NoViewStatePage
{
	public string Querystring;

	protected void Page_Load(object sender, EventArgs e) {
		License lic = (License) CacheController.GetFromCache(CacheItem.License);
		// The token is built only when a cached License exists and the session holds assetcount;
		// otherwise Querystring stays null.
		if (lic != null && User.Current().SessionObjects.ContainsKey( "assetcount") ) {
			// Fields are joined in a fixed order as key=value pairs separated by ampersands. Their
			// UTF-8 bytes are then Base64-encoded, so the whole string travels as a single token.
			byte[] encodeData = Encoding.UTF8.GetBytes("pid=" + lic.OrderReference + "&email=" + lic.Orderedby + "&licensetype=" + lic.Edition + "&assetlimit=" + lic.Assets + "&assetcount=" + User.Current().SessionObjects["assetcount"]);
            this.Querystring = Convert.ToBase64String(encodeData);
        }
        
	}


}
