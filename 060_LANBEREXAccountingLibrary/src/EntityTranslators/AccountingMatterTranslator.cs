/*
 * Converts matter data between domain entities and web service transfer shapes: an
 * AccountingMatter to and from its AccountingMatterAggregate, and a Matter to and from a flat
 * MatterReportAggregate. In both AccountingMatter directions, the nested matter is converted by
 * the translator service passed in. The Matter-to-report path reads client, employee, property and
 * billing details through the expression helpers. It caches each finished report by MatterID and
 * reuses it while the matter's timestamp is unchanged. The report-to-Matter path rebuilds a
 * partial Matter graph holding only the names, IDs and properties the report carries.
 */
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Library.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Entity;
using System;
using EntityAssociationType = LANBEREX.BusinessCore.Interface.Constants.AssociationTypeID;
using MatterPropertyType = LANBEREX.Accounting.Interface.Constants.MatterPropertyID;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
	/// <summary>
	/// The members are declared with new, so they hide BaseEntityTranslator's versions. They run
	/// when called through this type or through the IEntityTranslator interface this class lists.
	/// The base class supplies the CacheService used for reports.
	/// </summary>
	public class AccountingMatterTranslator : BaseEntityTranslator, IEntityTranslator
	{
		#region IEntityTranslator Members

		/// <summary>
		/// Accepts four pairings: AccountingMatter with AccountingMatterAggregate, and Matter with
		/// MatterReportAggregate, each in both directions.
		/// </summary>
		public new bool CanTranslate( Type targetType, Type sourceType )
		{
			if ( typeof( AccountingMatter ).IsAssignableFrom( targetType ) && typeof( WebService.ServiceContracts.DataTypes.AccountingMatterAggregate ).IsAssignableFrom( sourceType )
				|| typeof( WebService.ServiceContracts.DataTypes.AccountingMatterAggregate ).IsAssignableFrom( targetType ) && typeof( AccountingMatter ).IsAssignableFrom( sourceType )
				|| ( typeof( WebService.ServiceContracts.DataTypes.MatterReportAggregate ).IsAssignableFrom( targetType ) && typeof( Matter ).IsAssignableFrom( sourceType ) )
				|| typeof( Matter ).IsAssignableFrom( targetType ) && typeof( WebService.ServiceContracts.DataTypes.MatterReportAggregate ).IsAssignableFrom( sourceType )
			)
				return true;

			return false;
		}

		public new bool CanTranslate<TTarget, TSource>()
		{
			return CanTranslate( typeof( TTarget ), typeof( TSource ) );
		}

		public new object Translate( IEntityTranslatorService service, Type targetType, object source )
		{
			if ( typeof( AccountingMatter ).IsAssignableFrom( targetType ) && source is WebService.ServiceContracts.DataTypes.AccountingMatterAggregate )
			{
				var inData = ( WebService.ServiceContracts.DataTypes.AccountingMatterAggregate )source;
				// Returns the aggregate's own AccountingMatter instance, with its Matter replaced
				// by the service's translation of the aggregate's matter data.
				var entity = inData.AccountingMatter;
				entity.Matter = service.Translate<Matter>( inData.Matter );
				return entity;
			}
			else if ( typeof( WebService.ServiceContracts.DataTypes.AccountingMatterAggregate ).IsAssignableFrom( targetType ) && source is AccountingMatter )
			{
				// The cloned AccountingMatter goes out with its matter reduced to a
				// MatterSimpleAggregate by the service.
				var inData = ( AccountingMatter )source;

				return new WebService.ServiceContracts.DataTypes.AccountingMatterAggregate()
				{
					AccountingMatter = EntityUtils.Clone( inData ),
					Matter = service.Translate<WebService.ServiceContracts.DataTypes.MatterSimpleAggregate>( inData.Matter ),
				};
			}
			else if ( typeof( WebService.ServiceContracts.DataTypes.MatterReportAggregate ).IsAssignableFrom( targetType ) && source is Matter )
			{
				var matter = ( Matter )source;

				// Each helper returns an expression that is invoked against the matter or its
				// client further down. They are created on every call, including calls answered
				// from the cache.
				var introducerIDExpand = ClientExpressions.AssociatedEmployeeID(EntityAssociationType.ClientIntroducer);
				var introducerExpand = ClientExpressions.AssociatedEmployee(EntityAssociationType.ClientIntroducer);
				var matterCategoryPropertyExpand = MatterExpressions.PropertyValue<string>( ( long )MatterPropertyType.MatterCategories );
				var feeBasisExpand = MatterExpressions.PropertyValue<string>(MatterPropertyType.FeeBasis);
				var instructionDateExpand = MatterExpressions.PropertyValue<DateTime?>( ( long )MatterPropertyType.MatterInstructionDate );
				var debtorFallbackExpand = MatterExpressions.PropertyValue<string>(MatterPropertyType.DebtorStatus);

				var cacheName = "LANBEREX.BuinsessCoreService::MatterReportAggregate";

				var fallbackBillingEntityExpand = MatterExpressions.MatterAssociate(EntityAssociationType.MatterBillingContact);
				var fallbackClientBillingEntityExpand = ClientExpressions.ClientAssociate(EntityAssociationType.ClientBillingContact);

				// The cache is fetched by name and keyed by MatterID.
				var cache = this.CacheService.GetCache<long, WebService.ServiceContracts.DataTypes.MatterReportAggregate>( cacheName );

				// The lookup, rebuild and store all run inside the dependency context from
				// GetDependencyContext. The using block disposes it when the block exits,
				// including through the return.
				using ( this.CacheService.GetDependencyContext() )
				{
					var matterReport = cache[matter.MatterID];

					// A report is rebuilt when none is cached or when its stored MatterTimestamp
					// differs from the matter's Timestamp. For example, a report for matter 42 is
					// reused until matter 42 arrives with a different timestamp; it is then
					// rebuilt and added again.
					if ( matterReport == null || !EntityUtils.TimestampEquals( matterReport.MatterTimestamp, matter.Timestamp ) )
					{
						// Each role lookup may return null, which the null-conditional assignments
						// below turn into null report fields instead of exceptions.
						var responsiblePerson = MatterExpressions.ResponsiblePerson().Invoke( matter );
						var actingPerson = MatterExpressions.ActingPerson().Invoke( matter );
						var assistingPerson = MatterExpressions.AssistingPerson().Invoke( matter );
						var matterBillingEntity = fallbackBillingEntityExpand.Invoke( matter );
						var clientBillingEntity = fallbackClientBillingEntityExpand.Invoke( matter.Client );


						// The client fields are read without null checks, so matter.Client and its
						// Entity must be loaded before this translation runs.
						matterReport = new WebService.ServiceContracts.DataTypes.MatterReportAggregate()
						{
							// Client details
							ClientID = matter.ClientID,
							ClientEntityID = matter.Client.EntityID,
							ClientName = matter.Client.Entity.SortName,
							ClientComment = matter.Client.Notes,
							ClientReference = matter.Client.ClientNumber,
							ClientLabelIDs = matter.Client.LabelIDs,
							PrimaryContact = matter.Client.Entity.PrimaryContact,
							ClientUniqueID = matter.Client.UniqueID,
							IntroducerID = introducerIDExpand.Invoke( matter.Client ),
							Introducer = introducerExpand.Invoke( matter.Client ),

							// Matter Details
							MatterID = matter.MatterID,
							MatterNumber = matter.MatterNumber,
							MatterTitle = matter.Details,
							MatterComment = matter.Comments,
							MatterCategory = matterCategoryPropertyExpand.Invoke( matter ),
							MatterUniqueID = matter.UniqueID,
							MatterTimestamp = matter.Timestamp,
							DivisionID = matter.DivisionID,
							FeeBasis = feeBasisExpand.Invoke( matter ),
							InstructionDate = instructionDateExpand.Invoke( matter ),
							Status = ((MatterStatusType)matter.Status).GetDisplayName(),
							MatterStatus = matter.Status,
						};

						// Responsible person details
						matterReport.ResponsiblePersonID = responsiblePerson?.EmployeeID;
						matterReport.ResponsiblePerson = responsiblePerson?.Entity?.SortName;
						matterReport.ResponsiblePersonDepartment = responsiblePerson?.DepartmentName;
						matterReport.ResponsiblePersonInitials = responsiblePerson?.Entity?.Initials;

						// Acting/Originating person details
						matterReport.ActingPersonID = actingPerson?.EmployeeID;
						matterReport.ActingPerson = actingPerson?.Entity?.SortName;
						// Only the acting person's department name is trimmed.
						matterReport.ActingPersonDepartment = actingPerson?.DepartmentName?.Trim();
						matterReport.ActingPersonInitials = actingPerson?.Entity?.Initials;

						// Assisting person details
						matterReport.AssistingPersonID = assistingPerson?.EmployeeID;
						matterReport.AssistingPerson = assistingPerson?.Entity?.SortName;
						matterReport.AssistingPersonDepartment = assistingPerson?.DepartmentName;
						matterReport.AssistingPersonInitials = assistingPerson?.Entity?.Initials;

						// Fallback details
						matterReport.DebtorStatus = debtorFallbackExpand.Invoke( matter );

						// Matter billing details
						matterReport.MatterBillingEntityID = matterBillingEntity?.EntityID;
						matterReport.MatterBillingContactName = matterBillingEntity?.FullName;
						matterReport.MatterBillingContactAddress = matterBillingEntity?.PrimaryAddress;

						// Client billing details
						matterReport.ClientBillingEntityID = clientBillingEntity?.EntityID;
						matterReport.ClientBillingContactName = clientBillingEntity?.FullName;
						matterReport.ClientBillingContactAddress = clientBillingEntity?.PrimaryAddress;

						// The fresh report is stored under the matter's ID, so later calls with
						// the same timestamp return this instance.
						cache.Add( matter.MatterID, matterReport );
					}

					return matterReport;
				}
			}
			else if ( typeof( Matter ).IsAssignableFrom( targetType ) && source is WebService.ServiceContracts.DataTypes.MatterReportAggregate )
			{
				// Reverse direction: produces a new Matter with a stub Client whose entity takes
				// ClientName for its preferred, full and sort names.
				var inData = ( WebService.ServiceContracts.DataTypes.MatterReportAggregate )source;

				var outData = new Matter()
				{
					MatterID = inData.MatterID,
					MatterNumber = inData.MatterNumber,
					Comments = inData.MatterComment,
					Details = inData.MatterTitle,
					ClientID = inData.ClientID,
					DivisionID = inData.DivisionID,
					Status = inData.MatterStatus,
					Client = new Client()
					{
						ClientID = inData.ClientID,
						Entity = new Entity()
						{
							PreferredName = inData.ClientName,
							FullName = inData.ClientName,
							SortName = inData.ClientName,
							PrimaryAddress = inData.ClientAddress,
							PrimaryContact = inData.PrimaryContact
						}
					},
				};

				// Properties and associations are added only for values present in the report. A
				// report without them yields a Matter with just its core fields and client stub.
				if ( inData.InstructionDate != null )
					outData.MatterPropertyValues.Add( new MatterPropertyValue()
						{
							PropertyID = ( long )MatterPropertyType.MatterInstructionDate,
							PropertyValue = SqlVariant.Wrap( inData.InstructionDate.Value )
						}
					);
				if ( !string.IsNullOrEmpty( inData.MatterCategory ) )
					outData.MatterPropertyValues.Add( new MatterPropertyValue()
						{
							PropertyID = ( long )MatterPropertyType.MatterCategories,
							PropertyValue = SqlVariant.Wrap( inData.MatterCategory )
						}
					);
				if ( inData.IntroducingPerson != null )
					outData.EmployeeMatters.Add( new EmployeeMatter()
						{
							AssociationTypeID = EntityAssociationType.ClientIntroducer,
							Employee = new Employee()
							{
								Entity = new Entity()
								{
									PreferredName = inData.IntroducingPerson,
									SortName = inData.IntroducingPerson,
									FullName = inData.IntroducingPerson
								}
							}
						}
					);
				// When ResponsiblePerson is set, ResponsiblePersonID must also have a value,
				// because .Value is read. The acting person below follows the same rule, while the
				// introducer and assisting person get no EmployeeID.
				if ( inData.ResponsiblePerson != null )
					outData.EmployeeMatters.Add( new EmployeeMatter()
						{
							AssociationTypeID = EntityAssociationType.MatterResponsiblePerson,
							Employee = new Employee()
							{
								EmployeeID = inData.ResponsiblePersonID.Value,
								Entity = new Entity()
								{
									PreferredName = inData.ResponsiblePerson,
									SortName = inData.ResponsiblePerson,
									FullName = inData.ResponsiblePerson
								}
							}
						}
					);
				if ( inData.ActingPerson != null )
					outData.EmployeeMatters.Add( new EmployeeMatter()
						{
							AssociationTypeID = EntityAssociationType.MatterActingPerson,
							Employee = new Employee()
							{
								EmployeeID = inData.ActingPersonID.Value,
								Entity = new Entity()
								{
									PreferredName = inData.ActingPerson,
									SortName = inData.ActingPerson,
									FullName = inData.ActingPerson
								}
							}
						}
					);
				if ( inData.AssistingPerson != null )
					outData.EmployeeMatters.Add( new EmployeeMatter()
						{
							AssociationTypeID = EntityAssociationType.MatterTeamMemberPerson,
							Employee = new Employee()
							{
								Entity = new Entity()
								{
									PreferredName = inData.AssistingPerson,
									FullName = inData.AssistingPerson,
									SortName = inData.AssistingPerson
								}
							}
						}
					);
				// A whitespace-only billing contact name counts as absent, unlike the employee
				// names above, which are added whenever they are not null.
				if ( !string.IsNullOrWhiteSpace( inData.MatterBillingContactName ) )
					outData.MatterAssociates.Add( new MatterAssociate()
						{
							AssociationTypeID = EntityAssociationType.MatterBillingContact,
							Entity = new Entity()
							{
								PreferredName = inData.MatterBillingContactName,
								FullName = inData.MatterBillingContactName,
								SortName = inData.MatterBillingContactName
							}
						}
					);

				return outData;
			}
			else
			{
				// Any pairing not matched above ends in an EntityTranslatorException.
				throw new EntityTranslatorException( "Not supported" );
			}
		}

		/// <summary>
		/// Casts the result of the non-generic overload, so TTarget must match the object that
		/// branch returns.
		/// </summary>
		public new TTarget Translate<TTarget>( IEntityTranslatorService service, object source )
		{
			return ( TTarget )Translate( service, typeof( TTarget ), source );
		}

		#endregion
	}
}
