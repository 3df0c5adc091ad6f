/*
 * Adds a required boolean contentStatus column to dbo.Contents without an explicit default value.
 * Down drops the column along with its values.
 */
namespace DataAccessLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class mig_contentstatus_add : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Contents", "contentStatus", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Contents", "contentStatus");
        }
    }
}
