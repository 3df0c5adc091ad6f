using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DataAccessLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class mig_category_edit : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(mig_category_edit));

        string IMigrationMetadata.Id
        {
            get { return "202401151813576_mig_category_edit"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            DropForeignKey("dbo.Headings", "Categories_CategoryID", "dbo.Categories");
            DropIndex("dbo.Headings", new[] { "Categories_CategoryID" });
            RenameColumn(table: "dbo.Headings", name: "Categories_CategoryID", newName: "categoryID");
            AlterColumn("dbo.Headings", "categoryID", c => c.Int(nullable: false));
            CreateIndex("dbo.Headings", "categoryID");
            AddForeignKey("dbo.Headings", "categoryID", "dbo.Categories", "CategoryID", cascadeDelete: true);
            DropColumn("dbo.Headings", "poemID");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Headings", "poemID", c => c.Int(nullable: false));
            DropForeignKey("dbo.Headings", "categoryID", "dbo.Categories");
            DropIndex("dbo.Headings", new[] { "categoryID" });
            AlterColumn("dbo.Headings", "categoryID", c => c.Int());
            RenameColumn(table: "dbo.Headings", name: "categoryID", newName: "Categories_CategoryID");
            CreateIndex("dbo.Headings", "Categories_CategoryID");
            AddForeignKey("dbo.Headings", "Categories_CategoryID", "dbo.Categories", "CategoryID");
        }
    }
}
