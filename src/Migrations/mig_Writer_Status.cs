/*
 * Adds a nullable writerStatus text column of up to 50 characters to dbo.Writers, and Down drops
 * it again.
 */
namespace DataAccessLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class mig_Writer_Status : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Writers", "writerStatus", c => c.String(maxLength: 50));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Writers", "writerStatus");
        }
    }
}
