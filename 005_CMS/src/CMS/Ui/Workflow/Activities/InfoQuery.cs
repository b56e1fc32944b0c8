using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Business.User;
using System.Data;
using CMS.Business.Util;
using CMS.Business.Doc.Impl;
using log4net;
using CMS.Business.Case;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    public class InfoQuery
    {
        public InfoQuery()
        {
        }

        /// <summary>
        /// Runs a IDDInfo query based on the specified parameters. If a sourceObject is passed it will be used for the GetInfo(). If an
        /// attribute is passed along with what it needs to be compared to, that is what will be returned.
        /// </summary>
        /// <param name="sourceObject">The DDInfoDescriptor used for the GetInfo() call.</param>
        /// <param name="instanceId">The GetInfo() InstanceId.</param>
        /// <param name="attribute">The attribute that needs to be used for the comparison.</param>
        /// <param name="value">The value to compare the attribute to.</param>
        /// <param name="comparison">The type of comparison to use.</param>
        /// <returns>A List of IDDInfoDescriptors which meet the sourceObject/attribute-value-comparison criteria.</returns>
        public List<IDDInfoDescriptor> Execute(IDDInfoDescriptor sourceObject, Guid instanceId, BranchAttribute attribute, string value, BranchComparison comparison)
        {
            List<IDDInfoDescriptor> items = null;

            switch (attribute.Dependency)
            {
                case BranchAttribute.DependencyType.Document:
                    items = GetDocuments(sourceObject);
                    break;
                case BranchAttribute.DependencyType.Case:
                    items = GetCases(sourceObject);
                    break;
                case BranchAttribute.DependencyType.Client:
                    items = GetClients(sourceObject);
                    break;
                default:
                    // Any dependency other than Document, Case or Client searches both the cases
                    // and the documents of sourceObject.
                    items = GetAll(sourceObject);
                    break;
            }

            List<IDDInfoDescriptor> icDescriptors = new List<IDDInfoDescriptor>();

            foreach (IDDInfoDescriptor info in items)
            {
                object attValue = attribute.GetValue(info, instanceId);

                if (value == null)
                {
                }
                else if (string.IsNullOrEmpty(attValue.ToString()))
                {
                }
                else if (comparison.Evaluate(attValue, value))
                {
                    icDescriptors.Add(info);
                }
            }

            return icDescriptors;
        }

        /// <summary>
        /// Uses the source object for the GetInfo() call and retrieves the information for what it is returning all of the child
        /// Cases/Documents the GetAll() call will returns.
        /// </summary>
        /// <param name="sourceObject">The DDInfoDescriptor used for the GetInfo() call.</param>
        /// <returns>A List of IDDInfoDescriptors which are the parents children.</returns>
        private List<IDDInfoDescriptor> GetAll(IDDInfoDescriptor sourceObject)
        {
            // the type of object is not important, docs and cases both have subjobjects
            List<IDDInfoDescriptor> iddiSubObjects = GetCases(sourceObject);
            // Cases come first and documents follow. An item is not removed when it shows up in
            // both lists.
            iddiSubObjects.AddRange(GetDocuments(sourceObject));
            return iddiSubObjects;
        }

        /// <summary>
        /// Uses the source object for the ClientMgmtSessionSingleton call to retrieve all of the Clients.
        /// </summary>
        /// <param name="infoDes">The DDInfoDescriptor used for the GetInfo() call.</param>
        /// <returns>A List of all the Clients.</returns>
        private List<IDDInfoDescriptor> GetClients(IDDInfoDescriptor infoDes)
        {
            List<IDDInfoDescriptor> iddiSubObjects = new List<IDDInfoDescriptor>();

            foreach (IClientInfoDescriptor icid in ClientMgmtSessionSingleton.Session.GetActiveClientDescriptors())
            {
                iddiSubObjects.Add(icid);
            }

            return iddiSubObjects;
        }

        /// <summary>
        /// Uses the source object for the GetCasesByClientID() call to retrieve all of the Cases.
        /// </summary>
        /// <param name="infoDes">The DDInfoDescriptor used for the GetInfo() call.</param>
        /// <returns>A List of all the Cases.</returns>
        private List<IDDInfoDescriptor> GetCases(IDDInfoDescriptor infoDes)
        {
            List<IDDInfoDescriptor> iddiSubObjects = new List<IDDInfoDescriptor>();

            // infoDes.ID is passed as a client ID, so this finds cases only when the source object
            // is a client.
            foreach (ICaseInfoDescriptor icid in DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(infoDes.ID))
            {
                iddiSubObjects.Add(icid);
            }

            return iddiSubObjects;
        }

        /// <summary>
        /// Uses the source object for the GetDocuments() call to retrieve all of the Documents.
        /// </summary>
        /// <param name="infoDes">The DDInfoDescriptor used for the GetInfo() call.</param>
        /// <returns>A List of all the Documents.</returns>
        private List<IDDInfoDescriptor> GetDocuments(IDDInfoDescriptor infoDes)
        {
            List<IDDInfoDescriptor> iddiSubObjects = new List<IDDInfoDescriptor>();

            // if the object IS the document, then just add it and return it
            if (infoDes is IDocumentInfoDescriptor)
            {
                iddiSubObjects.Add(infoDes);
                return iddiSubObjects;
            }

            List<IDocumentInfo> ldiDocuments = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(infoDes);
            foreach (IDocumentInfo idiDoc in ldiDocuments)
            {
                iddiSubObjects.Add(new DocumentInfoDescriptor(idiDoc));
            }
            return iddiSubObjects;
        }
    }
}
