/*
 * Adds a required boolean headingStatus column to dbo.Headings without an explicit default value.
 * Down drops the column along with its values.
 */
namespace DataAccessLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class mig_headingStatusAdd : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Headings", "headingStatus", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Headings", "headingStatus");
        }
    }
}
