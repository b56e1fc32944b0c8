/*
 * Widens dbo.Matter with nineteen nullable columns: four MPV_ fields (a flag, two dates and a
 * category string) and three groups of five EM_ fields for a responsible, an acting and an
 * assisting person. Up adds them in that order, and Down drops every one in exact reverse, so a
 * rollback restores the table's earlier shape but discards the data in these columns. The Id in
 * the designer half fixes where this runs among the other migrations.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddMPVColumnsToMatter : DbMigration
    {
        public override void Up()
        {
            // None of these calls pass nullable: false, so existing Matter rows need no default
            // and get NULL in every new column.
            AddColumn("dbo.Matter", "MPV_NonBillable", c => c.Boolean());
            AddColumn("dbo.Matter", "MPV_InstructionDate", c => c.DateTime());
            AddColumn("dbo.Matter", "MPV_CompletionDate", c => c.DateTime());
            AddColumn("dbo.Matter", "MPV_MatterCategories", c => c.String(maxLength: 255, fixedLength: false));
            // Each person group has the same five columns: a long ID and four strings for sort
            // name, department, initials and employee number, each a variable-length string of up
            // to 255 characters.
            AddColumn("dbo.Matter", "EM_ResponsiblePersonID", c => c.Long());
            AddColumn("dbo.Matter", "EM_ResponsiblePersonSortName", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_ResponsiblePersonDepartment", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_ResponsiblePersonInitials", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_ResponsiblePersonEmployeeNumber", c => c.String(maxLength: 255, fixedLength: false));
            // Acting person group, with the same shape as the responsible group above.
            AddColumn("dbo.Matter", "EM_ActingPersonID", c => c.Long());
            AddColumn("dbo.Matter", "EM_ActingPersonSortName", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_ActingPersonDepartment", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_ActingPersonInitials", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_ActingPersonEmployeeNumber", c => c.String(maxLength: 255, fixedLength: false));
            // Assisting person group; adding another role means copying all five lines here and
            // the matching five drops in Down.
            AddColumn("dbo.Matter", "EM_AssistingPersonID", c => c.Long());
            AddColumn("dbo.Matter", "EM_AssistingPersonSortName", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_AssistingPersonDepartment", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_AssistingPersonInitials", c => c.String(maxLength: 255, fixedLength: false));
            AddColumn("dbo.Matter", "EM_AssistingPersonEmployeeNumber", c => c.String(maxLength: 255, fixedLength: false));
        }
        
        /// <summary>
        /// Reverses Up one column at a time, starting from the last one added.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Matter", "EM_AssistingPersonEmployeeNumber");
            DropColumn("dbo.Matter", "EM_AssistingPersonInitials");
            DropColumn("dbo.Matter", "EM_AssistingPersonDepartment");
            DropColumn("dbo.Matter", "EM_AssistingPersonSortName");
            DropColumn("dbo.Matter", "EM_AssistingPersonID");
            DropColumn("dbo.Matter", "EM_ActingPersonEmployeeNumber");
            DropColumn("dbo.Matter", "EM_ActingPersonInitials");
            DropColumn("dbo.Matter", "EM_ActingPersonDepartment");
            DropColumn("dbo.Matter", "EM_ActingPersonSortName");
            DropColumn("dbo.Matter", "EM_ActingPersonID");
            DropColumn("dbo.Matter", "EM_ResponsiblePersonEmployeeNumber");
            DropColumn("dbo.Matter", "EM_ResponsiblePersonInitials");
            DropColumn("dbo.Matter", "EM_ResponsiblePersonDepartment");
            DropColumn("dbo.Matter", "EM_ResponsiblePersonSortName");
            DropColumn("dbo.Matter", "EM_ResponsiblePersonID");
            DropColumn("dbo.Matter", "MPV_MatterCategories");
            DropColumn("dbo.Matter", "MPV_CompletionDate");
            DropColumn("dbo.Matter", "MPV_InstructionDate");
            // This last drop undoes the first AddColumn in Up.
            DropColumn("dbo.Matter", "MPV_NonBillable");
        }
    }
}
