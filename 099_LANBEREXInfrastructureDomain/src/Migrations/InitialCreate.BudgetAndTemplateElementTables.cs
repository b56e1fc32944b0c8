namespace LANBEREX.Infrastructure.Domain.Migrations {
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration {
        public override void Up() {
            CreateTable(
                "BusinessData.BudgetItemBasis",
                c => new {
                        TBIB_Id = c.Long(nullable: false, identity: true),
                        UTEC_TargetEntity = c.Long(nullable: false),
                        TBIB_ItemLevel = c.String(nullable: false, maxLength: 50),
                        TBIB_BasisType = c.String(maxLength: 1000),
                        TBIB_Revision = c.DateTime(nullable: false),
                        TBIB_Revision_Original = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        TBIB_TimeStamp = c.DateTime(nullable: false),
                        TBIB_UserID = c.String(maxLength: 50),
                        TBIB_TimeStamp_Original = c.DateTime(nullable: false),
                        TBIB_UserID_Original = c.String(maxLength: 50),
                        TBIB_Guid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.TBIB_Id);
            
            CreateTable(
                "BusinessData.BudgetRequestItem",
                c => new {
                        TBRI_Id = c.Long(nullable: false, identity: true),
                        TBRI_RequestedValue = c.DateTime(nullable: false),
                        TBRI_RequestedValue_Original = c.DateTime(),
                        TBRI_Description = c.String(nullable: false, maxLength: 4000),
                        UTEC_TargetEntity = c.Long(),
                        TBRI_Designation = c.String(maxLength: 4000),
                        TBRI_GovernmentID = c.String(maxLength: 4000),
                        TBRI_BudgetGroup = c.String(maxLength: 4000),
                        TBRI_BudgetCode = c.String(maxLength: 4000),
                        TBRI_CurrencyID = c.Short(nullable: false),
                        TBRI_RequestedValueEndOfStudent = c.DateTime(),
                        TBRI_Notes = c.String(maxLength: 4000),
                        TBRI_Revision_Original = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        TBRI_TimeStamp = c.DateTime(nullable: false),
                        TBRI_UserID = c.String(maxLength: 50),
                        TBRI_TimeStamp_Original = c.DateTime(nullable: false),
                        TBRI_UserID_Original = c.String(maxLength: 50),
                        TBRI_Id_Original = c.Long(nullable: false),
                        TBRI_Remark = c.Long(),
                        TBIB_Id = c.Long(),
                        TBRI_Guid = c.Guid(nullable: false),
                        TBRI_Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TBRI_Amount_Original = c.Decimal(nullable: false, precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.TBRI_Id)
                .ForeignKey("BusinessData.BudgetItemBasis", t => t.TBIB_Id, cascadeDelete: true)
                .Index(t => t.TBIB_Id);
            
            CreateTable(
                "TemplateELM.TemplateElement",
                c => new {
                        UTEC_TargetEntity = c.Long(nullable: false, identity: true),
                        UTEC_TargetEntity_O = c.Long(nullable: false),
                        UTEC_ElementType = c.String(nullable: false, maxLength: 50),
                        UTEC_ElementType_O = c.String(nullable: false, maxLength: 50),
                        UTEM_Id = c.Int(nullable: false),
                        UTEM_Id_O = c.Int(nullable: false),
                        UTLN_LanguageID = c.String(nullable: false, maxLength: 5),
                        UTLN_LanguageID_O = c.String(nullable: false, maxLength: 5),
                        UTEC_Value = c.DateTime(nullable: false, precision: 0),
                        UTEC_Value_O = c.String(nullable: false, maxLength: 4000),
                        UTEC_DataType = c.String(nullable: false, maxLength: 50),
                        UTEC_DataType_O = c.String(nullable: false, maxLength: 50),
                        UTEC_ValueNumeric = c.DateTime(nullable: false, precision: 0),
                        UTEC_ValueNumeric_O = c.String(nullable: false, maxLength: 4000),
                        UTEC_OverrideType = c.String(nullable: false, maxLength: 50),
                        UTEC_OverrideType_O = c.String(nullable: false, maxLength: 50),
                        UTEC_OverrideValue = c.DateTime(nullable: false, precision: 0),
                        UTEC_OverrideValue_O = c.String(nullable: false, maxLength: 4000),
                        UTEC_DocumentRemark = c.Long(nullable: false),
                        UTEC_E_Remark = c.Long(nullable: false),
                        UTEC_Revision = c.DateTime(nullable: false, precision: 0),
                        UTEC_Revision_Original = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        UTEC_TimeStamp = c.DateTime(nullable: false, precision: 0),
                        UTEC_UserID = c.String(nullable: false, maxLength: 50),
                        UTEC_TimeStamp_Original = c.DateTime(nullable: false, precision: 0),
                        UTEC_UserID_Original = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.UTEC_TargetEntity)
                .ForeignKey("TemplateELM.TemplateELMDefinition", t => new { t.UTEC_ElementType, t.UTEM_Id }, cascadeDelete: true)
                .ForeignKey("TemplateELM.Language", t => t.UTLN_LanguageID, cascadeDelete: true)
                .Index(t => new { t.UTEC_ElementType, t.UTEM_Id })
                .Index(t => t.UTLN_LanguageID);
            
            CreateTable(
                "TemplateELM.TemplateELMDefinition",
                c => new {
                        UTEC_ElementType = c.String(nullable: false, maxLength: 50),
                        UTEM_Id = c.Int(nullable: false),
                        UTED_Value_Type = c.String(nullable: false, maxLength: 50),
                        UTED_Value_Type_O = c.String(nullable: false, maxLength: 50),
                        UTED_Operator = c.String(nullable: false, maxLength: 50),
                        UTED_Operator_O = c.String(nullable: false, maxLength: 50),
                        UTED_LDAPQuery = c.DateTime(nullable: false, precision: 0),
                        UTED_LDAPQuery_O = c.String(nullable: false, maxLength: 4000),
                        UTED_Description = c.DateTime(nullable: false, precision: 0),
                        UTED_Description_O = c.String(nullable: false, maxLength: 4000),
                        UTED_Revision = c.DateTime(nullable: false, precision: 0),
                        UTED_Revision_Original = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        UTED_TimeStamp = c.DateTime(nullable: false, precision: 0),
                        UTED_UserID = c.String(nullable: false, maxLength: 50),
                        UTED_TimeStamp_Original = c.DateTime(nullable: false, precision: 0),
                        UTED_UserID_Original = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => new { t.UTEC_ElementType, t.UTEM_Id });
            
            CreateTable(
                "TemplateELM.Language",
                c => new {
                        UTLN_LanguageID = c.String(nullable: false, maxLength: 5),
                        UTLN_Description = c.String(maxLength: 50),
                        UTLN_Revision = c.DateTime(nullable: false, precision: 0),
                        UTLN_Revision_Original = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        UTLN_TimeStamp = c.DateTime(nullable: false, precision: 0),
                        UTLN_UserID = c.String(nullable: false, maxLength: 50),
                        UTLN_TimeStamp_Original = c.DateTime(nullable: false, precision: 0),
                        UTLN_UserID_Original = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.UTLN_LanguageID);
            
            CreateTable(
                "BusinessData.CurrencyRateItemConversionRate",
                c => new {
                        TCIC_Id = c.Long(nullable: false, identity: true),
                        TCEC_Id = c.Long(nullable: false),
                        TCIC_Year = c.Long(nullable: false),
                        TCIC_Revision_Original = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        TCIC_TimeStamp = c.DateTime(nullable: false),
                        TCIC_UserID = c.String(maxLength: 50),
                        TCIC_TimeStamp_Original = c.DateTime(nullable: false),
                        TCIC_UserID_Original = c.String(maxLength: 50),
                        TCIC_Guid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.TCIC_Id);
            
            Sql("ALTER TABLE BusinessData.BudgetItemBasis ADD CONSTRAINT DF_BudgetItemBasis_TCBI_ItemLevel DEFAULT '' FOR TBIB_ItemLevel");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis ADD CONSTRAINT DF_BudgetItemBasis_TBIB_BasisType DEFAULT '' FOR TBIB_BasisType");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis ADD CONSTRAINT DF_BudgetItemBasis_TCBI_Revision DEFAULT '19700101 0:00:00' FOR TBIB_Revision");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis ADD CONSTRAINT DF_BudgetItemBasis_TCBI_TimeStamp DEFAULT '19700101 0:00:00' FOR TBIB_TimeStamp");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis ADD CONSTRAINT DF_BudgetItemBasis_TCBI_UserID DEFAULT '' FOR TBIB_UserID");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis ADD CONSTRAINT DF_BudgetItemBasis_TCBI_TimeStamp_original DEFAULT '19700101 0:00:00' FOR TBIB_TimeStamp_Original");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis ADD CONSTRAINT DF_BudgetItemBasis_TCBI_UserID_original DEFAULT '' FOR TBIB_UserID_Original");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_RequestedValue DEFAULT '19700101 0:00:00' FOR TBRI_RequestedValue");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_Description DEFAULT '' FOR TBRI_Description");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_UTEC_TargetEntity DEFAULT '0' FOR UTEC_TargetEntity");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_Designation DEFAULT '' FOR TBRI_Designation");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_GovernmentID DEFAULT '' FOR TBRI_GovernmentID");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_BudgetGroup DEFAULT '' FOR TBRI_BudgetGroup");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_BudgetCode DEFAULT '' FOR TBRI_BudgetCode");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_CurrencyID DEFAULT '0' FOR TBRI_CurrencyID");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_RequestedValueEndOfStudent DEFAULT '19700101 0:00:00' FOR TBRI_RequestedValueEndOfStudent");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_Notes DEFAULT '' FOR TBRI_Notes");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TCBI_TimeStamp DEFAULT '19700101 0:00:00' FOR TBRI_TimeStamp");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TCBI_UserID DEFAULT '' FOR TBRI_UserID");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_Id_Original DEFAULT '0' FOR TBRI_Id_Original");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBRI_TimeStamp_original DEFAULT '19700101 0:00:00' FOR TBRI_TimeStamp_Original");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TCBI_UserID_original DEFAULT '' FOR TBRI_UserID_Original");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_UTEC_DocumentRemark DEFAULT '0' FOR TBRI_Remark");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem ADD CONSTRAINT DF_BudgetRequestItem_TBIB_Id DEFAULT '0' FOR TBIB_Id");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_TargetEntity_o DEFAULT '0' FOR UTEC_TargetEntity_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_ElementType DEFAULT '' FOR UTEC_ElementType");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_ElementType_o DEFAULT '' FOR UTEC_ElementType_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEM_Id DEFAULT '0' FOR UTEM_Id");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEM_Id_o DEFAULT '0' FOR UTEM_Id_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTLN_LanguageID DEFAULT '' FOR UTLN_LanguageID");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTLN_LanguageID_o DEFAULT '' FOR UTLN_LanguageID_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_Value DEFAULT '19700101 0:00:00' FOR UTEC_Value");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_Value_o DEFAULT '' FOR UTEC_Value_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_DataType DEFAULT '' FOR UTEC_DataType");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_DataType_o DEFAULT '' FOR UTEC_DataType_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_ValueNumeric DEFAULT '19700101 0:00:00' FOR UTEC_ValueNumeric");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_ValueNumeric_o DEFAULT '' FOR UTEC_ValueNumeric_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_OverrideType DEFAULT '' FOR UTEC_OverrideType");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_OverrideType_o DEFAULT '' FOR UTEC_OverrideType_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_OverrideValue DEFAULT '19700101 0:00:00' FOR UTEC_OverrideValue");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_OverrideValue_o DEFAULT '' FOR UTEC_OverrideValue_O");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_DocumentRemark DEFAULT '0' FOR UTEC_DocumentRemark");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_E_Remark DEFAULT '0' FOR UTEC_E_Remark");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_Revision DEFAULT '19700101 0:00:00' FOR UTEC_Revision");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_TimeStamp DEFAULT '19700101 0:00:00' FOR UTEC_TimeStamp");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_UserID DEFAULT '' FOR UTEC_UserID");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_TimeStamp_original DEFAULT '19700101 0:00:00' FOR UTEC_TimeStamp_Original");
            Sql("ALTER TABLE TemplateELM.TemplateElement ADD CONSTRAINT DF_TemplateElement_UTEC_UserID_original DEFAULT '' FOR UTEC_UserID_Original");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTEC_ElementType DEFAULT '' FOR UTEC_ElementType");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_Value_Type DEFAULT '' FOR UTED_Value_Type");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_Value_Type_o DEFAULT '' FOR UTED_Value_Type_O");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_Operator DEFAULT '' FOR UTED_Operator");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_Operator_o DEFAULT '' FOR UTED_Operator_O");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_LDAPQuery DEFAULT '19700101 0:00:00' FOR UTED_LDAPQuery");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_LDAPQuery_o DEFAULT '' FOR UTED_LDAPQuery_O");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_Description DEFAULT '19700101 0:00:00' FOR UTED_Description");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_Description_o DEFAULT '' FOR UTED_Description_O");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_Revision DEFAULT '19700101 0:00:00' FOR UTED_Revision");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_TimeStamp DEFAULT '19700101 0:00:00' FOR UTED_TimeStamp");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_UserID DEFAULT '' FOR UTED_UserID");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_TimeStamp_origina DEFAULT '19700101 0:00:00' FOR UTED_TimeStamp_Original");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition ADD CONSTRAINT DF_TemplateELMDefinition_UTED_UserID_original DEFAULT '' FOR UTED_UserID_Original");
            Sql("ALTER TABLE TemplateELM.Language ADD CONSTRAINT DF_Language_UTLN_Description DEFAULT '' FOR UTLN_Description");
            Sql("ALTER TABLE TemplateELM.Language ADD CONSTRAINT DF_Language_UTLN_Revision DEFAULT '19700101 0:00:00' FOR UTLN_Revision");
            Sql("ALTER TABLE TemplateELM.Language ADD CONSTRAINT DF_Language_UTLN_TimeStamp DEFAULT '19700101 0:00:00' FOR UTLN_TimeStamp");
            Sql("ALTER TABLE TemplateELM.Language ADD CONSTRAINT DF_Language_UTLN_UserID DEFAULT '' FOR UTLN_UserID");
            Sql("ALTER TABLE TemplateELM.Language ADD CONSTRAINT DF_Language_UTLN_TimeStamp_original DEFAULT '19700101 0:00:00' FOR UTLN_TimeStamp_Original");
            Sql("ALTER TABLE TemplateELM.Language ADD CONSTRAINT DF_Language_UTLN_UserID_original DEFAULT '' FOR UTLN_UserID_Original");
            Sql("ALTER TABLE BusinessData.CurrencyRateItemConversionRate ADD CONSTRAINT DF_CurrencyRateItemConversionRate_TCIC_TimeStamp DEFAULT '19700101 0:00:00' FOR TCIC_TimeStamp");
            Sql("ALTER TABLE BusinessData.CurrencyRateItemConversionRate ADD CONSTRAINT DF_CurrencyRateItemConversionRate_TCIC_UserID DEFAULT '' FOR TCIC_UserID");
            Sql("ALTER TABLE BusinessData.CurrencyRateItemConversionRate ADD CONSTRAINT DF_CurrencyRateItemConversionRate_TCIC_TimeStamp_o DEFAULT '19700101 0:00:00' FOR TCIC_TimeStamp_Original");
            Sql("ALTER TABLE BusinessData.CurrencyRateItemConversionRate ADD CONSTRAINT DF_CurrencyRateItemConversionRate_TCIC_UserID_o DEFAULT '' FOR TCIC_UserID_Original");
            CreateIndex("BusinessData.BudgetItemBasis", "TBIB_TimeStamp", false, "UK BusinessData.BudgetItemBasis.TBIB_TimeStamp");
            CreateIndex("BusinessData.BudgetItemBasis", "TBIB_UserID");
            CreateIndex("BusinessData.BudgetItemBasis", "TBIB_UserID_Original");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_BudgetCode");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_BudgetGroup");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_CurrencyID");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_Designation");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_GovernmentID");
            Sql("CREATE INDEX IX_TBRI_Notes ON BusinessData.BudgetRequestItem (TBRI_Id) INCLUDE (TBRI_Notes)");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_RequestedValueEndOfStudent");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_TimeStamp", false, "UK BusinessData.BudgetRequestItem.TBRI_TimeStamp");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_UserID");
            CreateIndex("BusinessData.BudgetRequestItem", "TBRI_UserID_Original");
            CreateIndex("TemplateELM.TemplateElement", "UTEC_UserID");
            CreateIndex("TemplateELM.TemplateElement", "UTEC_UserID_Original");
            CreateIndex("TemplateELM.TemplateELMDefinition", "UTED_TimeStamp", false, "UK TemplateELM.TemplateELMDefinition.UTED_TimeStamp");
            CreateIndex("TemplateELM.TemplateELMDefinition", "UTED_UserID");
            CreateIndex("TemplateELM.TemplateELMDefinition", "UTED_UserID_Original");
            CreateIndex("TemplateELM.Language", "UTLN_UserID");
            CreateIndex("TemplateELM.Language", "UTLN_UserID_Original");
            CreateIndex("BusinessData.CurrencyRateItemConversionRate", "TCIC_UserID");
            CreateIndex("BusinessData.CurrencyRateItemConversionRate", "TCIC_UserID_Original");
        }
        
        public override void Down() {
            DropForeignKey("BusinessData.BudgetRequestItem", "TBIB_Id", "BusinessData.BudgetItemBasis");
            DropForeignKey("TemplateELM.TemplateElement", "UTLN_LanguageID", "TemplateELM.Language");
            DropForeignKey("TemplateELM.TemplateElement", new[] { "UTEC_ElementType", "UTEM_Id" }, "TemplateELM.TemplateELMDefinition");
            
            DropIndex("BusinessData.CurrencyRateItemConversionRate", new[] { "TCIC_UserID_Original" });
            DropIndex("BusinessData.CurrencyRateItemConversionRate", new[] { "TCIC_UserID" });
            DropIndex("TemplateELM.Language", new[] { "UTLN_UserID_Original" });
            DropIndex("TemplateELM.Language", new[] { "UTLN_UserID" });
            DropIndex("TemplateELM.TemplateELMDefinition", new[] { "UTED_UserID_Original" });
            DropIndex("TemplateELM.TemplateELMDefinition", new[] { "UTED_UserID" });
            DropIndex("TemplateELM.TemplateELMDefinition", "UK TemplateELM.TemplateELMDefinition.UTED_TimeStamp");
            DropIndex("TemplateELM.TemplateElement", new[] { "UTEC_UserID_Original" });
            DropIndex("TemplateELM.TemplateElement", new[] { "UTEC_UserID" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBIB_Id" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_UserID_Original" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_UserID" });
            DropIndex("BusinessData.BudgetRequestItem", "UK BusinessData.BudgetRequestItem.TBRI_TimeStamp");
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_RequestedValueEndOfStudent" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_Notes" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_GovernmentID" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_Designation" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_CurrencyID" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_BudgetGroup" });
            DropIndex("BusinessData.BudgetRequestItem", new[] { "TBRI_BudgetCode" });
            DropIndex("BusinessData.BudgetItemBasis", new[] { "TBIB_UserID_Original" });
            DropIndex("BusinessData.BudgetItemBasis", new[] { "TBIB_UserID" });
            DropIndex("BusinessData.BudgetItemBasis", "UK BusinessData.BudgetItemBasis.TBIB_TimeStamp");
            Sql("ALTER TABLE BusinessData.CurrencyRateItemConversionRate DROP CONSTRAINT DF_CurrencyRateItemConversionRate_TCIC_UserID_o");
            Sql("ALTER TABLE BusinessData.CurrencyRateItemConversionRate DROP CONSTRAINT DF_CurrencyRateItemConversionRate_TCIC_TimeStamp_o");
            Sql("ALTER TABLE BusinessData.CurrencyRateItemConversionRate DROP CONSTRAINT DF_CurrencyRateItemConversionRate_TCIC_UserID");
            Sql("ALTER TABLE BusinessData.CurrencyRateItemConversionRate DROP CONSTRAINT DF_CurrencyRateItemConversionRate_TCIC_TimeStamp");
            Sql("ALTER TABLE TemplateELM.Language DROP CONSTRAINT DF_Language_UTLN_UserID_original");
            Sql("ALTER TABLE TemplateELM.Language DROP CONSTRAINT DF_Language_UTLN_TimeStamp_original");
            Sql("ALTER TABLE TemplateELM.Language DROP CONSTRAINT DF_Language_UTLN_UserID");
            Sql("ALTER TABLE TemplateELM.Language DROP CONSTRAINT DF_Language_UTLN_TimeStamp");
            Sql("ALTER TABLE TemplateELM.Language DROP CONSTRAINT DF_Language_UTLN_Revision");
            Sql("ALTER TABLE TemplateELM.Language DROP CONSTRAINT DF_Language_UTLN_Description");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_UserID_original");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_TimeStamp_origina");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_UserID");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_TimeStamp");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_Revision");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_Description_o");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_Description");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_LDAPQuery_o");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_LDAPQuery");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_Operator_o");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_Operator");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_Value_Type_o");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTED_Value_Type");
            Sql("ALTER TABLE TemplateELM.TemplateELMDefinition DROP CONSTRAINT DF_TemplateELMDefinition_UTEC_ElementType");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_UserID_original");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_TimeStamp_original");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_UserID");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_TimeStamp");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_Revision");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_E_Remark");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_DocumentRemark");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_OverrideValue_o");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_OverrideValue");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_OverrideType_o");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_OverrideType");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_ValueNumeric_o");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_ValueNumeric");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_DataType_o");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_DataType");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_Value_o");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_Value");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTLN_LanguageID_o");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTLN_LanguageID");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEM_Id_o");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEM_Id");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_ElementType_o");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_ElementType");
            Sql("ALTER TABLE TemplateELM.TemplateElement DROP CONSTRAINT DF_TemplateElement_UTEC_TargetEntity_o");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBIB_Id");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_UTEC_DocumentRemark");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TCBI_UserID_original");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_TimeStamp_original");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_Id_Original");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TCBI_UserID");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TCBI_TimeStamp");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_Notes");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_RequestedValueEndOfStudent");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_CurrencyID");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_BudgetCode");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_BudgetGroup");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_GovernmentID");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_Designation");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_UTEC_TargetEntity");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_Description");
            Sql("ALTER TABLE BusinessData.BudgetRequestItem DROP CONSTRAINT DF_BudgetRequestItem_TBRI_RequestedValue");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis DROP CONSTRAINT DF_BudgetItemBasis_TCBI_UserID_original");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis DROP CONSTRAINT DF_BudgetItemBasis_TCBI_TimeStamp_original");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis DROP CONSTRAINT DF_BudgetItemBasis_TCBI_UserID");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis DROP CONSTRAINT DF_BudgetItemBasis_TCBI_TimeStamp");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis DROP CONSTRAINT DF_BudgetItemBasis_TCBI_Revision");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis DROP CONSTRAINT DF_BudgetItemBasis_TBIB_BasisType");
            Sql("ALTER TABLE BusinessData.BudgetItemBasis DROP CONSTRAINT DF_BudgetItemBasis_TCBI_ItemLevel");
            DropTable("BusinessData.CurrencyRateItemConversionRate");
            DropTable("TemplateELM.Language");
            DropTable("TemplateELM.TemplateELMDefinition");
            DropTable("TemplateELM.TemplateElement");
            DropTable("BusinessData.BudgetRequestItem");
            DropTable("BusinessData.BudgetItemBasis");
        }
    }
}
