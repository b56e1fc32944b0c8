/*
 * Shows a check-box tree of features under one root node, with four CRUD permission nodes per
 * feature for a chosen role. InitializeData must run first: it rebuilds the root with one node per
 * cached feature, gives each a placeholder child, and disables the view. LoadFeaturesForRole then
 * enables the view and names the root after the role. For each role-to-feature link, it replaces
 * the matching feature's children with CREATE, READ, UPDATE and DELETE nodes, checked as the link
 * reports. CrudTypes reads the ticked permissions back from a feature node.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using CMS.Business.Feature.Shared;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Ui.Forms;
using CMS.Ui.Images;

namespace CMS.Ui.Security
{
      public class FeatureCrudTreeView : BaseTreeView
      {
            internal IUserRoleInfo CurrentRole { get; private set; }
            /// <summary>
            /// True only while LoadFeaturesForRole runs, and its finally block resets it even when
            /// the load throws. The Checked assignments made during the load raise the view's check
            /// events while this is true.
            /// </summary>
            internal bool _loading = false;

            public FeatureCrudTreeView()
                  : base()
            {
                  this.CheckBoxes = true;
            }

            public void InitializeData()
            {
                  Nodes.Clear();

                  FeatureRootTreeNode rootNode = new FeatureRootTreeNode();
                  Nodes.Add(rootNode);

                  foreach (IFeature rawFeature in FeatureCache.Instance.Features)
                  {
                        FeatureTreeNode node = new FeatureTreeNode(rawFeature);
                        // The placeholder child makes the node show an expand sign before its CRUD
                        // nodes exist. LoadFeaturesForRole clears it when the feature is linked to
                        // the role.
                        node.Nodes.Add("Loading..");

                        rootNode.Nodes.Add(node);
                  }

                  rootNode.Expand();
                  // The view stays disabled until LoadFeaturesForRole enables it.
                  Enabled = false;
            }

            public void LoadFeaturesForRole(IUserRoleInfo userRoleInfo, ReadOnlyCollection<IRoleToFeature> rolesToFeatures)
            {
                  try
                  {
                        _loading = true;
                        CurrentRole = userRoleInfo;
                        this.Enabled = true;

                        // Nodes[0] is the root added by InitializeData, so calling this before
                        // InitializeData, on an empty tree, throws.
                        this.Nodes[0].Expand();
                        this.Nodes[0].Text = "Features: " + userRoleInfo.Name;

                        foreach (IRoleToFeature roleFeature in rolesToFeatures)
                        {
                              FeatureTreeNode aux = null;

                              // The foreach cast holds because the root only gets FeatureTreeNode
                              // children. The search is linear, so n links over m features take up
                              // to n×m comparisons.
                              foreach (FeatureTreeNode treeNode in this.Nodes[0].Nodes)
                              {
                                    if (treeNode.Feature.Id == roleFeature.FeatureId)
                                    {
                                          aux = treeNode;
                                          break;
                                    }
                              }

                              if (aux != null)
                              {
                                    aux.Nodes.Clear();
                                    aux.Nodes.Add(new FeatureCRUDTreeNode("CREATE", roleFeature.HasPermission(new string[] { "CREATE" })));
                                    aux.Nodes.Add(new FeatureCRUDTreeNode("READ", roleFeature.HasPermission(new string[] { "READ" })));
                                    aux.Nodes.Add(new FeatureCRUDTreeNode("UPDATE", roleFeature.HasPermission(new string[] { "UPDATE" })));
                                    aux.Nodes.Add(new FeatureCRUDTreeNode("DELETE", roleFeature.HasPermission(new string[] { "DELETE" })));

                                    // The feature node itself is checked only when the link
                                    // reports every permission.
                                    aux.Checked = roleFeature.HasAllPermissions;
                              }
                        }
                  }
                  finally
                  {
                        _loading = false;
                  }
            }
      }

      // Root 
      internal class FeatureRootTreeNode : TreeNode
      {
            public FeatureRootTreeNode()
                  : base("Features")
            {
                  this.ImageIndex = this.SelectedImageIndex = CMSImageList.Instance.User;
            }
      }

      // Features
      internal class FeatureTreeNode : TreeNode
      {
            public IFeature Feature { get; private set; }
            public bool Initialized { get; set; }
            public bool IsDirty { get; set; }

            public FeatureTreeNode(IFeature feature)
                  : base()
            {
                  this.ImageIndex = this.SelectedImageIndex = CMSImageList.Instance.User;
                  this.Feature = feature;

                  this.Text = this.Feature.Name;
            }


            /// <summary>
            /// Returns the CrudType of each checked CRUD child in node order; for example, with
            /// READ and UPDATE checked it gives [READ, UPDATE]. The plain "Loading.." placeholder
            /// fails the cast and is skipped.
            /// </summary>
            public List<string> CrudTypes
            {
                  get
                  {
                        List<string> types = new List<string>();
                        foreach (TreeNode node in this.Nodes)
                        {
                              FeatureCRUDTreeNode crudNode = node as FeatureCRUDTreeNode;
                              if (crudNode != null && crudNode.Checked)
                              {
                                    types.Add(crudNode.CrudType);
                              }
                        }
                        return types;
                  }
            }
      }

      // CRUD Nodes (create, read, update, delete)
      internal class FeatureCRUDTreeNode : TreeNode
      {
            public string CrudType { get; private set; }

            public FeatureCRUDTreeNode(string crudType, bool set)
                  : base()
            {
                  this.ImageIndex = this.SelectedImageIndex = CMSImageList.Instance.User;

                  this.CrudType = crudType;
                  this.Checked = set;

                  this.Text = crudType;
            }
      }
}
