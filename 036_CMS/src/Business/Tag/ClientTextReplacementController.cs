/*
 * Produces a client's text replacements and repeats each one under every client context alias. The
 * attribute and composite replacements are first built with an empty context into a temporary
 * object. Each one is then copied into the result unprefixed, and once more per non-empty alias,
 * with the alias put in front of both name and context. The context argument is used only to find
 * the aliases.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Util;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag
{
    public class ClientTextReplacementController : TextReplacementControllerBase, ITextReplacementController
    {
        public ClientTextReplacementController()
        {
        }

        #region ITextReplacementController implementation
        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject)
        {
            IClientInfo ci = info as IClientInfo;
            if (ci == null)
            {
                return false;
            }
            TextReplacementLogUtil.Debug(string.Format("Client Convert({0})", info.ID));
            // StartVisit and EndVisit bracket the client's conversion.
            state.StartVisit(ci);
            textReplacementObject.Merge(GetClientTextReplacements(state, context, alignment, ci));
            state.EndVisit(ci);
            return true;
        }
        #endregion

        private TextReplacementObject GetClientTextReplacements(TextReplacementState state, string context, OneToManyReplacementAlignment alignment, IClientInfo clientInfo)
        {
            List<String> clientContextAliases = ClientContexts(state, context, clientInfo);
            TextReplacementObject clientReplacementObject = new TextReplacementObject(InfoLite.Instance(clientInfo));
            TextReplacementObject dataProvidedTr = new TextReplacementObject();
         
            GetAttributesTextReplacements(state, String.Empty, alignment, clientInfo, state.GetReplacementAttributes(clientInfo), dataProvidedTr);
            GetCompositeTextReplacements(String.Empty, clientInfo, ref dataProvidedTr);
            foreach (List<TextReplacement> trCollection in dataProvidedTr.Values.Values)
            {
                foreach (TextReplacement tr in trCollection)
                {
                    clientReplacementObject.Add(tr);
                    foreach (string clientContextAlias in clientContextAliases)
                    {
                        // An empty alias would only repeat the unprefixed field.
                        if (string.IsNullOrEmpty(clientContextAlias)) continue;
                        // A clone is changed rather than tr itself, so the unprefixed entry added
                        // just above keeps its original name. With alias "Client", "Name" becomes
                        // "ClientName".
                        TextReplacement tr2Add = tr.Clone() as TextReplacement;
                        tr2Add.Name = string.Format("{0}{1}", clientContextAlias, tr.Name);
                        tr2Add.Context = string.Format("{0}{1}", clientContextAlias, tr.Context);
                        clientReplacementObject.Add(tr2Add);
                    }
                }
            }
            return clientReplacementObject;
        }

    }
}
