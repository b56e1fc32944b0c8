/*
 * Produces documents as streams by handing a spec to the first registered generator that reports
 * support for the requested name, and runs it under the security principal of a chosen user.
 * GetUserPrincipal builds that principal on demand. User 0 means the shared system principal held
 * by the root work item. Any other id is resolved through the profile, permissions, translator and
 * business core services while the system principal is impersonated. Register only appends, so
 * registration order decides which generator wins when several support one name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Runtime;
using Microsoft.Practices.CompositeUI.Services;
using System.ServiceModel;
using IxmeVex.Infrastructure.Interface.Services;


namespace IxmeVex.Infrastructure.Client.Services
{	 
	/// <summary>
	/// WCF serves every call from one shared instance and lets calls run concurrently, and fault
	/// messages carry exception details back to the caller.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults=true, ConcurrencyMode = ConcurrencyMode.Multiple)]		
	internal class DocumentGeneratorUIService : IxmeVex.Infrastructure.Interface.Services.IUIDocumentGeneratorService
    {
        [ServiceDependency]
        public IPermissionsRegistryService PermissionsRegistry { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IProfileService ProfileService { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }


        private IList<IDocumentGenerator> _generators;

        public DocumentGeneratorUIService()
        {
            _generators = new List<IDocumentGenerator>();
        }

        public string Ping(string data)
        {
            return data;
        }

        public Stream Generate(string name, long runAsUserId, string spec)
        {
            // GetUserPrincipal runs to completion, including its own system impersonation and
            // disposal, before this context is created, so the two impersonations never overlap.
            using (var context = new ImpersonationContext(GetUserPrincipal(runAsUserId)))
            {
                context.Impersonate();
                var generator = _generators.FirstOrDefault(g => g.Supports(name));

                // An unknown name, or an empty list of generators, ends here with an exception
                // rather than a null stream.
                if (generator == null) throw new NotSupportedException(string.Format("Document type {0} is not supported by any registered generators.", name));

                return generator.Generate(spec);
            }
        }

        public void Register(IDocumentGenerator generator)
        {
            // Null generators are dropped, so the list holds only instances on which Generate can
            // call Supports.
            if (generator == null) return;
            _generators.Add(generator);
        }

        private BDPrincipal GetUserPrincipal(long userId)
        {
            var systemPrincipal = (BDPrincipal)WorkItem.RootWorkItem.Items.Get("SystemPrincipal");
            // Zero is the id for running as the system itself, and no service calls are made in
            // that case.
            if (userId == 0) return systemPrincipal;

            using (var context = new ImpersonationContext(systemPrincipal))
            {
                context.Impersonate();

                var principal = ProfileService.Impersonate(userId);
                var permissions = PermissionsRegistry.ConstructPermissions(principal.User.Entitlements);
                var user = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.User>(principal.User);
                BDIdentity identity;
                try
                {
                    // The user is first treated as an employee; if the lookup or translation
                    // throws for any reason, the catch rebuilds the identity from the general
                    // entity record for the same user id.
                    identity = new BDIdentity(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Employee>(
                        BusinessCoreService.GetEmployeeByUserID(principal.User.User.UserID)), 
                        user, principal.User.Groups, principal.User.Entitlements);
                }
                catch
                {
                    identity = new BDIdentity(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Entity>(
                            BusinessCoreService.GetEntityByUserID(principal.User.User.UserID)), 
                            user, principal.User.Groups, principal.User.Entitlements);
                }

                // Role names come from the translated user's UserRoles, while the token and the
                // permissions built above come from the impersonated profile.
                return new BDPrincipal(identity, principal.Token, user.UserRoles.Select(ur => ur.Role).ToArray(), permissions);
            }
        }
    }
}
