/*
 * Renames four dbo.Abouts columns by adding new columns, copying each row's values into them and
 * then dropping the old ones. Down re-adds the old columns and drops the new ones.
 */
namespace DataAccessLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class mig_about_düzeltme : DbMigration
    {
        public override void Up()
        {
            // Each new column has the same length that Down gives the column it replaces: 1000 for
            // the details and 100 for the images.
            AddColumn("dbo.Abouts", "aboutDetails1", c => c.String(maxLength: 1000));
            AddColumn("dbo.Abouts", "aboutDetails2", c => c.String(maxLength: 1000));
            AddColumn("dbo.Abouts", "aboutImage1", c => c.String(maxLength: 100));
            AddColumn("dbo.Abouts", "aboutImage2", c => c.String(maxLength: 100));
            // This copy has to run after all four adds and before any drop, while the old and new
            // columns both exist. For example, a row with aboutDetils1 = 'x' ends with
            // aboutDetails1 = 'x'.
            Sql("UPDATE dbo.Abouts SET aboutDetails1 = aboutDetils1, aboutDetails2 = aboutDetils2, aboutImage1 = aboutIamge1, aboutImage2 = aboutIamge2");
            DropColumn("dbo.Abouts", "aboutDetils1");
            DropColumn("dbo.Abouts", "aboutDetils2");
            DropColumn("dbo.Abouts", "aboutIamge1");
            DropColumn("dbo.Abouts", "aboutIamge2");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Abouts", "aboutIamge2", c => c.String(maxLength: 100));
            AddColumn("dbo.Abouts", "aboutIamge1", c => c.String(maxLength: 100));
            AddColumn("dbo.Abouts", "aboutDetils2", c => c.String(maxLength: 1000));
            AddColumn("dbo.Abouts", "aboutDetils1", c => c.String(maxLength: 1000));
            DropColumn("dbo.Abouts", "aboutImage2");
            DropColumn("dbo.Abouts", "aboutImage1");
            DropColumn("dbo.Abouts", "aboutDetails2");
            DropColumn("dbo.Abouts", "aboutDetails1");
        }
    }
}
