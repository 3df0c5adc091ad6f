using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DataAccessLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class mig_writetitle_Add : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(mig_writetitle_Add));

        string IMigrationMetadata.Id
        {
            get { return "202401151734267_mig_writetitle_Add"; }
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
            AddColumn("dbo.Writers", "writerTitle", c => c.String(maxLength: 50));
        }

        public override void Down()
        {
            DropColumn("dbo.Writers", "writerTitle");
        }
    }
}
