/*
 * Declares a fixed list of schema update definitions for due diligence attributes. Eight entries
 * target KnownDataDrivenEntities.ENTITY: the CRA justifying user, date and text, the CRA level, a
 * CRA document link number, and one-to-many links to source of wealth, PEP details and VOI
 * records. Two entries target ModelNames.ALLMATTERS: a source of funds link and an MRA document
 * link.
 */
using CMS.DueDiligence.Shared.DataTypes;
using System.Collections.Generic;

using CMS.Business.DataDriven;

namespace CMS.DueDiligence.Shared
{
    /// <summary>
    /// Essential attributes for CMS DueDiligence.
    /// </summary>
    public static class EssentialClientAttributes
    {
        /// <summary>
        /// Each builder takes the target model, an attribute key, a property name and a false flag,
        /// and the one-to-many builders also take a child model name that matches a ModelNames
        /// value such as oe.pepdetails. The initializers set SqlName and LabelTitle, and the three
        /// VOI Info links also set AddToAttributeGroup. Because the field is static readonly, only
        /// the reference is fixed, so entries can still be added or removed.
        /// </summary>
        public static readonly List<SchemaUpdateDefinition> SchemasToAdd = new List<SchemaUpdateDefinition>
        {
            new UserComboDefinitionBuilder(KnownDataDrivenEntities.ENTITY,"cra.risklevel.justifiedby","CraJustifiedBy",false){SqlName="fk_crajustifiedby",LabelTitle="CRA Justified By"},
            new DateDefinitionBuilder(KnownDataDrivenEntities.ENTITY,  "cra.risklevel.justifiedon","CraJustifiedOn",false){SqlName="crajustifiedon",LabelTitle="CRA Justified On"},
            new StringDefinitionBuilder(KnownDataDrivenEntities.ENTITY, "cra.risklevel.justification","CraLevelJustifiedBy",false){SqlName="crajustification",LabelTitle="CRA Level Justified By"},
            new StringDefinitionBuilder(KnownDataDrivenEntities.ENTITY, "cra.risklevel","CraLevel",false){SqlName="cralevel",LabelTitle="CRA Level"},
            new OneToManyDefinitionBuilder(KnownDataDrivenEntities.ENTITY, "oe.ent.sourceofwealthinfo","oe.sourceofwealth","SourceOfWealthDetails",false){SqlName="fk_crasourceofwealth",LabelTitle="Source of Wealth",AddToAttributeGroup="VOI Info"},
            new OneToManyDefinitionBuilder(KnownDataDrivenEntities.ENTITY,"oe.ent.pepdetails","oe.pepdetails","PepCheckDetails",false){SqlName="fk_crapepdetails", LabelTitle="PEP Check",AddToAttributeGroup="VOI Info"},
            new IntDefinitionBuilder(KnownDataDrivenEntities.ENTITY,"cra.risklevel.cradoclink","CraDocLink",false){ SqlName="cradoclink", LabelTitle="CRA Document" },
            new OneToManyDefinitionBuilder(KnownDataDrivenEntities.ENTITY, "oe.ent.voiinfo","oe.identity","VoiInfo",false){SqlName="fk_voiinfo",LabelTitle="VOI",AddToAttributeGroup="VOI Info"},
            new OneToManyDefinitionBuilder(ModelNames.ALLMATTERS, "sourceoffundsinfo","oe.sourceoffunds","SourceOfFundsDetails",false){SqlName="fk_mrasourceoffunds",LabelTitle="Source of Funds"},
            new IntDefinitionBuilder(ModelNames.ALLMATTERS, "oe.aml.mradoclink","MraDocLink",false){ SqlName="mradoclink", LabelTitle="MRA Document" },
        };

    }
}
