/*
 * Changes dbo.Contents.contentID from a string key of up to 128 characters to an auto-incrementing
 * identity int, and Down changes it back to the string type.
 */
namespace DataAccessLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class mig_content_düzeltme : DbMigration
    {
        public override void Up()
        {
            // The key is dropped before the column change and re-added after it, so the column is
            // never altered while the constraint covers it.
            DropPrimaryKey("dbo.Contents");
            AlterColumn("dbo.Contents", "contentID", c => c.Int(nullable: false, identity: true));
            AddPrimaryKey("dbo.Contents", "contentID");
        }
        
        public override void Down()
        {
            DropPrimaryKey("dbo.Contents");
            AlterColumn("dbo.Contents", "contentID", c => c.String(nullable: false, maxLength: 128));
            AddPrimaryKey("dbo.Contents", "contentID");
        }
    }
}
