using System;
using System.Data;
using Xunit;

namespace SelnoRex.Tests
{
    // MineVo against MariaDB (bash db/mariadb.sh): database selnorex_test, user selnorex/selnorex.
    // Each test makes its own table.
    public class MineVoTests
    {
        private const string ConnStr = "Server=127.0.0.1;Port=3306;Database=selnorex_test;Uid=selnorex;Pwd=selnorex;SslMode=None;";

        private static MineVo.MineVo NewTable(string table)
        {
            MineVo.MineVo db = new MineVo.MineVo(ConnStr, MineVo.DataBaseType.MySql);
            db.ModifyDataBase("DROP TABLE IF EXISTS " + table);
            db.ModifyDataBase("CREATE TABLE " + table + " (Id INT AUTO_INCREMENT PRIMARY KEY, UserNo VARCHAR(50), Price DECIMAL(10,2))");
            return db;
        }

        [Fact]
        public void InsertData_WithParameters_ThenDTListFindsTheRow()
        {
            MineVo.MineVo db = NewTable("minevo_insert");
            string name = "O'Brien \"Zoë\"";
            Assert.True(db.InsertData("minevo_insert", new string[] { "UserNo", "Price" }, new object[] { name, 12.34m }));

            DataTable dt = db.DTList("Select UserNo, Price From minevo_insert Where UserNo=@UserNo", new string[] { "UserNo" }, new object[] { name });
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(name, dt.Rows[0]["UserNo"]);
            Assert.Equal(12.34m, dt.Rows[0]["Price"]);
        }

        [Fact]
        public void GetDataTableCount_CountsAllAndWhere()
        {
            MineVo.MineVo db = NewTable("minevo_count");
            foreach (string u in new string[] { "a", "b", "b" })
            {
                db.InsertData("minevo_count", new string[] { "UserNo" }, new object[] { u });
            }
            Assert.Equal(3, db.GetDataTableCount("minevo_count"));
            Assert.Equal(2, db.GetDataTableCount("minevo_count", "UserNo='b'"));
        }

        [Fact]
        public void ModifyDataBase_WithParameters_CommitsAndIsFalseWhenNoRowChanges()
        {
            MineVo.MineVo db = NewTable("minevo_modify");
            db.InsertData("minevo_modify", new string[] { "UserNo", "Price" }, new object[] { "u1", 1m });

            Assert.True(db.ModifyDataBase("Update minevo_modify Set Price=@Price Where UserNo=@UserNo", new string[] { "Price", "UserNo" }, new object[] { 9.5m, "u1" }));
            Assert.Equal(9.5m, db.DTList("Select Price From minevo_modify").Rows[0]["Price"]);
            Assert.False(db.ModifyDataBase("Update minevo_modify Set Price=1 Where UserNo='nobody'"));
        }

        [Fact]
        public void ModifyDataBase_FailingStatement_RollsBackTheTransactionAndThrows()
        {
            MineVo.MineVo db = NewTable("minevo_rollback");
            db.InsertData("minevo_rollback", new string[] { "UserNo", "Price" }, new object[] { "u1", 1m });

            Assert.ThrowsAny<Exception>(() => db.ModifyDataBase("Update minevo_rollback Set Price=2 Where UserNo='u1'; Insert Into minevo_no_such_table (x) Values (1)"));
            Assert.Equal(1m, db.DTList("Select Price From minevo_rollback").Rows[0]["Price"]);
        }
    }
}
