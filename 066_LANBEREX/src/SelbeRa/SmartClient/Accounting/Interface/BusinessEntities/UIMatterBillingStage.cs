/*
 * Wraps a MatterBillingStage for editing as a tree of billing stages that a DevExpress TreeList
 * reads and writes through the virtual tree interface. OnDecorate wraps the inner stage's children
 * in a tracking list whose factory points each child's ParentStage back at this wrapper. A
 * template constructor copies a BillingPlanStage and its children recursively. Child stages take
 * their commenced and completed state from their parent, so the parent's setters raise change
 * notifications on each child. Cost rolls up from leaf stages, and validation adds a fee rule to
 * the base checks.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraTreeList;
using System;
using System.Linq;
using System.Reflection;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UIMatterBillingStage : MatterBillingStageDecorator, TreeList.IVirtualTreeListData
    {
        /// <summary>
        /// Assigned only in OnDecorate; ChildStages returns it, and each of its ListChanged events
        /// is raised again as a ChildStages property change.
        /// </summary>
        DecoratedItemTrackingList<MatterBillingStage, UIMatterBillingStage> _stages;

        public UIMatterBillingStage()
            : this(new MatterBillingStage())
        {
        }

        /// <summary>
        /// Create a new, non-dirty instance of UIMatterBillingStage based
        /// on a template (BillingPlanStage) instance in a BillingPlan.
        /// </summary>
        /// <param name="stage">
        /// Template to create instance from
        /// </param>
        public UIMatterBillingStage(BillingPlanStage stage)
            : this(new MatterBillingStage()
            {
                AdjustToValue = stage.AdjustToValue,
                BillingPlanID = stage.BillingPlanID,
                BillingGradeID = stage.BillingGradeID,
                BillingGrade = stage.BillingGrade,
                FeesFixed = stage.FeesFixed,
                Description = stage.Description,
                FeesMaximum = stage.FeesMaximum,
                FeesMinimum = stage.FeesMinimum,
                FeesValue = stage.FeesValue,
                OrderIndex = stage.OrderIndex,
                StageName = stage.StageName,
                TemplateID = stage.TemplateID,
                EstimatedHours = stage.EstimatedHours,
                JobTitle = stage.JobTitle,
                ParentStageID = stage.ParentStageID,
                ActivityType = stage.ActivityType,
                EstimatedDisbursements = stage.EstimatedDisbursements,
                DisbursementCategoryID = stage.DisbursementCategoryID
            })
        {
            // Runs after the chained constructor has wrapped the copied fields, so each template
            // child becomes a wrapper built the same way, recursively, and is added through
            // ChildStages.
            stage.ChildStages.Select(cs => new UIMatterBillingStage(cs)).
                ForEach(s => ChildStages.Add(s));
        }


        public UIMatterBillingStage(MatterBillingStage inner)
            : base(inner)
        {
        }

        UIMatterBillingStage _parent;
        public UIMatterBillingStage ParentStage
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public ItemTrackingList<UIMatterBillingStage> ChildStages
        {
            get { return _stages; }
        }

        public decimal CostPerHour { get; set; }

        public decimal Cost
        {
            get
            {
                // A stage with children reports the sum of their Cost, recursing down, so only
                // leaves use rate times hours. E.g. children costing 600 and 150 give 750 whatever
                // this stage's CostPerHour is; a leaf at 200 per hour for 3 hours gives 600.
                if (ChildStages != null && ChildStages.Count > 0)
                    return ChildStages.Sum(cs => cs.Cost);
                else
                    return CostPerHour * EstimatedHours;
            }
        }

        public bool IsFixed
        {
            get
            {
                // A parent's non-null FeesValue decides; with no parent, or a parent whose
                // FeesValue is null, this stage's own FeesValue is used.
                return (this.ParentStage?.FeesValue ?? this.FeesValue) != null;
            }
        }

        public bool IsVariable
        {
            get
            {
                return this.FeesMinimum != null || this.FeesMaximum != null;
            }
        }

        /// <summary>
        /// Date and time that stage was commenced.
        /// </summary>
        public override DateTime? CommencedOn
        {
            get { return base.CommencedOn; }
            set
            {
                base.CommencedOn = value;
                NotifyPropertyChanged("IsCommenced");
            }
        }

        /// <summary>
        /// Whether or not stage has been commenced. Use to commence stage.
        /// </summary>
        public virtual bool IsCommenced
        {
            // A child always mirrors its parent, because a non-null parent yields a bool and the
            // fallback is never reached; the setter ignores assignments on children, so only a
            // top-level stage keeps its own date.
            get { return ParentStage?.IsCommenced ?? CommencedOn != null; }
            set
            {
                if (ParentStage != null)
                    return;

                // Acts only when the request differs from the current state: true with no date
                // stamps today, and false with a date clears it. The children are then told to
                // refresh IsCommenced, since their getter reads this stage.
                if ((CommencedOn == null) == value)
                {
                    CommencedOn = (value == false) ? null : DateTime.Today;
                    ChildStages.ForEach(cs => cs.NotifyPropertyChanged("IsCommenced"));
                }
            }
        }

        /// <summary>
        /// Date and time that stage was completed.
        /// </summary>
        public override DateTime? CompletedOn
        {
            get { return base.CompletedOn; }
            set
            {
                base.CompletedOn = value;
                NotifyPropertyChanged("IsCompleted");
            }
        }

        /// <summary>
        /// Whether or not stage has completed. Use to complete stage.
        /// </summary>
        public virtual bool IsCompleted
        {
            get { return ParentStage?.IsCompleted ?? CompletedOn != null; }
            set
            {
                if (ParentStage != null)
                    return;

                // Same toggle as IsCommenced: IsCompleted = true while CompletedOn is null sets
                // today's date, and assigning true again changes nothing.
                if ((CompletedOn == null) == value)
                {
                    CompletedOn = (value == false) ? null : DateTime.Today;

                    // notify child stages
                    ChildStages.ForEach(cs => cs.NotifyPropertyChanged("IsCompleted"));
                }
            }
        }

        public override decimal? FeesValue
        {
            get { return base.FeesValue; }
            set
            {
                // FeesFixed is set from this value alone, so whichever of FeesValue, FeesMinimum
                // and FeesMaximum was assigned last decides it.
                FeesFixed = value != null;
                base.FeesValue = value;
            }
        }

        public override decimal? FeesMinimum
        {
            get { return base.FeesMinimum; }
            set
            {
                FeesFixed = value != null;
                base.FeesMinimum = value;
            }
        }

        public override decimal? FeesMaximum
        {
            get { return base.FeesMaximum; }
            set
            {
                FeesFixed = value != null;
                base.FeesMaximum = value;
            }
        }

        #region IVirtualTreeListData Members

        void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Hands the tree the live child list, so nested stages appear as child nodes.
            info.Children = ChildStages;
        }

        void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            // The column's FieldName must name a public property of this runtime type; the value
            // is read by reflection, so overridden getters such as IsCommenced apply.
            PropertyInfo pi = this.GetType().GetProperty(info.Column.FieldName);
            if (pi.CanRead)
                info.CellData = pi.GetValue(this);
        }

        void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            PropertyInfo pi = this.GetType().GetProperty(info.Column.FieldName);
            if (pi.CanWrite)
            {
                var propertyType = pi.PropertyType;
                if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    propertyType = propertyType.GetGenericArguments()[0];
                }
                // A nullable property is converted to its underlying type, so a FeesValue column
                // receiving the string "12.5" stores decimal 12.5, while null for a nullable
                // property is stored as null without conversion. The write goes through the
                // property's setter, so FeesFixed and change notifications follow.
                pi.SetValue(this, info.NewCellData == null && propertyType != pi.PropertyType ? null : Convert.ChangeType(info.NewCellData, propertyType));
            }
        }

        #endregion

        public override string ToString()
        {
            // A child stage shows as "Parent > Child", e.g. "Drafting > Review"; a top-level stage
            // shows its name alone.
            return (ParentStage == null? "" : ParentStage?.StageName + " > ") + StageName;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is UIMatterBillingStage))
                return false;
            else
            {
                UIMatterBillingStage other = obj as UIMatterBillingStage;
                // Saved stages (non-zero MatterBillingStageID) are equal when their IDs match,
                // even as separate wrappers such as the parent copy made in OnDecorate; an unsaved
                // one is equal only to itself.
                if (MatterBillingStageID != 0)
                    return this.MatterBillingStageID.Equals(other.MatterBillingStageID);
                else
                    return object.ReferenceEquals(this, other);
            }
        }

        public override int GetHashCode()
        {
            // Branches on the same ID test as Equals, so wrappers that compare equal by ID also
            // hash alike.
            if (MatterBillingStageID != 0)
                return this.MatterBillingStageID.GetHashCode();
            else
                return base.GetHashCode();
        }

        protected override void OnDecorate(MatterBillingStage inner)
        {
            if (inner.ParentStage != null)
            {
                // Builds a separate wrapper for the inner parent, while children created through
                // the list factory below get this wrapper as their ParentStage.
                _parent = new UIMatterBillingStage(inner.ParentStage);
            }
            _stages = new DecoratedItemTrackingList<MatterBillingStage, UIMatterBillingStage>(inner.ChildStages,
                s => new UIMatterBillingStage(s) {ParentStage = this});
            _stages.ListChanged += (sender, e) => NotifyPropertyChanged("ChildStages");
        }

        protected override bool OnValidate()
        {
            // Uses & rather than &&, so FeeValidation runs even when the base checks fail.
            return base.OnValidate() & FeeValidation();
        }

        public bool FeeValidation()
        {
            // A Fees stage needs a billing grade or a job title: ActivityType Fees with
            // BillingGradeID null and JobTitle empty fails, either one set passes, and any other
            // activity type passes.
            return !(ActivityType == (short)BillingPlanActivityType.Fees && BillingGradeID == null && string.IsNullOrEmpty(JobTitle));
        }
    }
}
