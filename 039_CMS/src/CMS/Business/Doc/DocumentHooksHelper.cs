/*
 * Runs hook objects configured per model after a document is created or opened. Both public
 * methods pass Run a pair of lambdas, one for the document call and one for the shortcut call. Run
 * picks one of them by the runtime types of the document and of the hook. Hooks are created once
 * for each model and class name and are then reused from a static cache.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Runs the document hooks among a document model's HookClasses after a document is created or
    /// opened: IDocumentCrudHook for a document, IDocumentShortcutCrudHook for a shortcut. The hooks
    /// run in order and the first that returns false stops the rest; a hook's exception is logged
    /// and passed on.
    /// </summary>
    public static class DocumentHooksHelper
    {
        /// <summary>
        /// The cache is shared by all threads, hence the lock around each lookup; keys are compared
        /// without regard to case.
        /// </summary>
        private static readonly Dictionary<string, IDDHook> hookCache = new Dictionary<string, IDDHook>(StringComparer.OrdinalIgnoreCase);

        public static bool RunPostCreateHooks(IDocumentInfo documentInfo, int userId)
        {
            // The shortcut lambda's cast holds because Run calls it only when documentInfo is an
            // IDocumentShortcutInfo.
            return Run(documentInfo, hook => hook.PostCreateHook(documentInfo, userId), hook => hook.PostCreateHook((IDocumentShortcutInfo)documentInfo, userId));
        }

        public static bool RunPostOpenHooks(IDocumentInfo documentInfo, int userId)
        {
            return Run(documentInfo, hook => hook.PostOpenHook(documentInfo, userId), hook => hook.PostOpenHook((IDocumentShortcutInfo)documentInfo, userId));
        }

        private static bool Run(IDocumentInfo documentInfo, Func<IDocumentCrudHook, bool> documentHook, Func<IDocumentShortcutCrudHook, bool> shortcutHook)
        {
            // With no document, model or hook list there is nothing to veto, so the result is
            // true.
            if (documentInfo == null || documentInfo.Model == null || documentInfo.Model.HookClasses == null)
            {
                return true;
            }
            foreach (IClassInitialiser hookClass in documentInfo.Model.HookClasses)
            {
                if (hookClass == null)
                {
                    continue;
                }
                string key = string.Format("{0}:{1}", documentInfo.ModelId, hookClass.ClassName);
                IDDHook hook;
                lock (hookCache)
                {
                    if (!hookCache.TryGetValue(key, out hook))
                    {
                        // A class that is not an IDDHook is cached as null, so GetClass is not
                        // called again for that key.
                        hook = hookClass.GetClass() as IDDHook;
                        hookCache[key] = hook;
                    }
                }
                try
                {
                    bool passed = true;
                    // A null hook fails both is tests and is skipped with passed left true. A hook
                    // of the wrong kind for this document is skipped the same way.
                    if (documentInfo is IDocumentShortcutInfo && hook is IDocumentShortcutCrudHook)
                    {
                        passed = shortcutHook((IDocumentShortcutCrudHook)hook);
                    }
                    else if (!(documentInfo is IDocumentShortcutInfo) && hook is IDocumentCrudHook)
                    {
                        passed = documentHook((IDocumentCrudHook)hook);
                    }
                    if (!passed)
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    // A throw without an operand passes the original exception on with its stack
                    // trace.
                    throw;
                }
            }
            return true;
        }
    }
}
