// tsysInvalidWarrantySerial: serials a warranty API had no (recent) warranty for; the warranty jobs skip their assets.
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Miletra.EF.Toolkit;
using PrineMex.Domain.Warranty;

namespace PrineMex.IDL.Warranty
{
    public partial interface IInvalidWarrantySerialRepository
    {
        InvalidWarrantySerial FirstOrDefault(object predicate, IDbContext context);
    }
}

namespace PrineMex.Domain.Warranty
{
    public partial class InvalidWarrantySerial
    {
        public int InvalidWarrantySerialId { get; set; }
    }
}

namespace PrineMex.DL.Repositories
{
    public partial class InvalidWarrantySerialRepository : IRepository, PrineMex.IDL.Warranty.IInvalidWarrantySerialRepository
    {
        /// <summary>The first row the predicate (a Func or an Expression over InvalidWarrantySerial) holds for; null when none.</summary>
        public InvalidWarrantySerial FirstOrDefault(object predicate, IDbContext context)
        {
            var match = predicate as Func<InvalidWarrantySerial, bool> ?? ((Expression<Func<InvalidWarrantySerial, bool>>)predicate).Compile();
            var (db, conn) = Open(context);
            return db.ExecuteDataset(conn, "SELECT InvalidWarrantySerialId, Serialnumber, Message FROM tsysInvalidWarrantySerial").AsEnumerable()
                .Select(r => new InvalidWarrantySerial
                {
                    InvalidWarrantySerialId = r.Field<int>("InvalidWarrantySerialId"),
                    Serialnumber = r.Field<string>("Serialnumber"),
                    Message = r.Field<string>("Message")
                })
                .FirstOrDefault(match);
        }

        public void AddAndSave(InvalidWarrantySerial arg0, IDbContext context)
        {
            var (db, conn) = Open(context);
            db.ExecuteNonQuery(conn, "INSERT INTO tsysInvalidWarrantySerial (Serialnumber, Message) VALUES (@Serialnumber, @Message)",
                db.NewDBParameter("@Serialnumber", arg0.Serialnumber), db.NewDBParameter("@Message", (object)arg0.Message ?? DBNull.Value));
        }

        public void UpdateAndSave(InvalidWarrantySerial invalidWarrantySerial, IDbContext context)
        {
            var (db, conn) = Open(context);
            db.ExecuteNonQuery(conn, "UPDATE tsysInvalidWarrantySerial SET Serialnumber = @Serialnumber, Message = @Message WHERE InvalidWarrantySerialId = @Id",
                db.NewDBParameter("@Serialnumber", invalidWarrantySerial.Serialnumber), db.NewDBParameter("@Message", (object)invalidWarrantySerial.Message ?? DBNull.Value),
                db.NewDBParameter("@Id", invalidWarrantySerial.InvalidWarrantySerialId));
        }

        private static (PrineMex.DL.Infrastructure.DB, IDbConnection) Open(IDbContext context)
        {
            var conn = ((DbContext)context).Database.GetDbConnection();
            var db = PrineMex.DL.Infrastructure.DB.Instance;
            db.OpenConn(conn);
            return (db, conn);
        }
    }
}
