using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DataAccessLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class edit_writer_mig : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(edit_writer_mig));

        string IMigrationMetadata.Id
        {
            get { return "202401151612400_edit_writer_mig"; }
        }

        string IMigrationMetadata.Source
        {
            get { return Resources.GetString("Source"); }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            AddColumn("dbo.Writers", "writerAbout", c => c.String(maxLength: 100));
            AlterColumn("dbo.Writers", "writerMail", c => c.String(maxLength: 200));
            AlterColumn("dbo.Writers", "writerPasssword", c => c.String(maxLength: 200));
        }

        public override void Down()
        {
            AlterColumn("dbo.Writers", "writerPasssword", c => c.String(maxLength: 100));
            AlterColumn("dbo.Writers", "writerMail", c => c.String(maxLength: 500));
            DropColumn("dbo.Writers", "writerAbout");
        }
    }
}
