using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DataAccessLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class mig_category_add : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(mig_category_add));

        string IMigrationMetadata.Id
        {
            get { return "202401151807083_mig_category_add"; }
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
            DropForeignKey("dbo.Headings", "poemID", "dbo.Poems");
            DropIndex("dbo.Headings", new[] { "poemID" });
            CreateTable(
                "dbo.Categories",
                c => new
                    {
                        CategoryID = c.Int(nullable: false, identity: true),
                        CategoryName = c.String(),
                        Description = c.String(),
                        CategoryStatus = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.CategoryID);
            
            AddColumn("dbo.Headings", "Categories_CategoryID", c => c.Int());
            CreateIndex("dbo.Headings", "Categories_CategoryID");
            AddForeignKey("dbo.Headings", "Categories_CategoryID", "dbo.Categories", "CategoryID", cascadeDelete: false);
            DropTable("dbo.Poems");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.Poems",
                c => new
                    {
                        poemID = c.Int(nullable: false, identity: true),
                        poemName = c.String(),
                        poemContent = c.String(),
                        poemDate = c.DateTime(nullable: false),
                        Poemcol = c.String(),
                    })
                .PrimaryKey(t => t.poemID);
            
            DropForeignKey("dbo.Headings", "Categories_CategoryID", "dbo.Categories");
            DropIndex("dbo.Headings", new[] { "Categories_CategoryID" });
            DropColumn("dbo.Headings", "Categories_CategoryID");
            DropTable("dbo.Categories");
            CreateIndex("dbo.Headings", "poemID");
            AddForeignKey("dbo.Headings", "poemID", "dbo.Poems", "poemID", cascadeDelete: true);
        }
    }
}
