// Tells the scanning service that a kind of configuration changed: stamps the item's column of the one tsysupdate
// row with the database time (the service compares it with what it loaded).
using LS.Enums;

namespace LS.Controllers
{
    public static class UpdateController
    {
        public static void Update(UpdateItem item) =>
            DB.ExecuteNonQuery("UPDATE tsysupdate SET " + item + " = GETDATE()"); // the column is named after the item (an enum name, no input)
    }
}
