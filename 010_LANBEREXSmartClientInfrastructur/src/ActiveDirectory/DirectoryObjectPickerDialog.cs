/*
 * Wraps the Windows directory object picker as a WinForms common dialog and adds one SID-to-UPN
 * look-up. ShowDialog calls RunDialog, which creates the COM picker and builds its scope list from
 * the allowed and default locations and object types. It copies those scopes into an unmanaged
 * buffer for Initialize, shows the picker and, on success, reads the picked objects from the
 * returned data object into DirectoryObject instances. The selection stays in selectedObjects
 * until the next successful run or Reset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Library.ActiveDirectory
{
    /// <summary>A directory object the user picked: its name, path, class and user principal name.</summary>
    public class DirectoryObject
    {
        /// <summary>
        /// The setters are internal, so instances are filled from the picker's selection list and
        /// callers only read them.
        /// </summary>
        public string Name { get; internal set; }
        public string Path { get; internal set; }
        public string SchemaClassName { get; internal set; }
        public string Upn { get; internal set; }
    }

    /// <summary>
    /// The Windows directory object picker (a COM component of Windows): the user picks users, groups or
    /// computers in the allowed locations. Where Windows' picker is not installed, showing the dialog fails
    /// as creating the component does.
    /// </summary>
    public class DirectoryObjectPickerDialog : CommonDialog
    {
        /// <summary>
        /// This is the class ID of the COM component, and GetTypeFromCLSID is asked to throw rather
        /// than return null when it cannot resolve it.
        /// </summary>
        private static readonly Guid ObjectPickerClassId = new Guid("17D6CCD8-3B7B-11D2-B9E0-00C04FD8DBF7");
        /// <summary>
        /// The field is never null. Before any pick and after Reset it is an empty array, so
        /// SelectedObject is null and SelectedObjects is empty.
        /// </summary>
        private DirectoryObject[] selectedObjects = new DirectoryObject[0];

        public ObjectTypes AllowedObjectTypes { get; set; } = ObjectTypes.All;
        public ObjectTypes DefaultObjectTypes { get; set; } = ObjectTypes.All;
        public Locations AllowedLocations { get; set; } = Locations.All;
        /// <summary>
        /// With no default locations, no scope is a starting scope and every allowed location goes
        /// into one scope.
        /// </summary>
        public Locations DefaultLocations { get; set; } = Locations.None;
        public bool MultiSelect { get; set; }
        public string TargetComputer { get; set; }

        public DirectoryObject SelectedObject
        {
            get { return selectedObjects.Length == 0 ? null : selectedObjects[0]; }
        }

        public DirectoryObject[] SelectedObjects
        {
            get { return selectedObjects; }
        }

        public override void Reset()
        {
            selectedObjects = new DirectoryObject[0];
        }

        protected override bool RunDialog(IntPtr hwndOwner)
        {
            IDsObjectPicker picker = (IDsObjectPicker)Activator.CreateInstance(Type.GetTypeFromCLSID(ObjectPickerClassId, true));
            DSOP_SCOPE_INIT_INFO[] scopes = Scopes();
            // The scopes travel as one contiguous block with scopeSize bytes per scope. Two scopes
            // need 2 * scopeSize bytes, and scope i is written at offset i * scopeSize.
            int scopeSize = Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
            IntPtr scopeBuffer = Marshal.AllocHGlobal(scopeSize * scopes.Length);
            try
            {
                for (int i = 0; i < scopes.Length; i++)
                {
                    Marshal.StructureToPtr(scopes[i], scopeBuffer.OffsetWith(i * scopeSize), false);
                }
                // cAttributesToFetch and apwzAttributeNames stay zero, so no extra attributes are
                // requested.
                DSOP_INIT_INFO init = new DSOP_INIT_INFO
                {
                    cbSize = (uint)Marshal.SizeOf(typeof(DSOP_INIT_INFO)),
                    pwzTargetComputer = TargetComputer,
                    cDsScopeInfos = (uint)scopes.Length,
                    aDsScopeInfos = scopeBuffer,
                    flOptions = MultiSelect ? DSOP_INIT_INFO_FLAGS.DSOP_FLAG_MULTISELECT : 0
                };
                // A failing HRESULT from Initialize is thrown as an exception, and the finally
                // block still frees the buffer.
                Marshal.ThrowExceptionForHR(picker.Initialize(ref init));
                IDataObject data;
                int result = picker.InvokeDialog(hwndOwner, out data);
                // Any result other than S_OK returns false without throwing and leaves the
                // previous selection untouched, and ShowDialog reports that as Cancel.
                if (result != HRESULT.S_OK)
                {
                    return false;
                }
                selectedObjects = ReadSelection(data);
                return true;
            }
            finally
            {
                Marshal.FreeHGlobal(scopeBuffer);
            }
        }

        /// <summary>One scope for the default locations (where the picker starts) and one for the others.</summary>
        private DSOP_SCOPE_INIT_INFO[] Scopes()
        {
            // Both scopes get the same object type filter and the same default filter flags.
            uint filter = ObjectFilter(AllowedObjectTypes);
            uint defaults = (DefaultObjectTypes & ObjectTypes.Users) != 0 ? DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS : 0;
            defaults |= (DefaultObjectTypes & ObjectTypes.Groups) != 0 ? DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS : 0;
            defaults |= (DefaultObjectTypes & ObjectTypes.Computers) != 0 ? DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_DEFAULT_FILTER_COMPUTERS : 0;
            List<DSOP_SCOPE_INIT_INFO> scopes = new List<DSOP_SCOPE_INIT_INFO>();
            // Allowed locations split into the starting scope (those also in DefaultLocations) and
            // the rest. With all locations allowed and JoinedDomain as the default, the first
            // scope holds both joined-domain types and the second holds the others. With no
            // defaults only the second scope is built, and with no allowed locations the array is
            // empty.
            uint startingScope = ScopeTypes(DefaultLocations & AllowedLocations);
            uint otherScopes = ScopeTypes(AllowedLocations & ~DefaultLocations);
            if (startingScope != 0)
            {
                scopes.Add(Scope(startingScope, DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_STARTING_SCOPE | defaults, filter));
            }
            if (otherScopes != 0)
            {
                scopes.Add(Scope(otherScopes, defaults, filter));
            }
            return scopes.ToArray();
        }

        private static DSOP_SCOPE_INIT_INFO Scope(uint type, uint flags, uint filter)
        {
            // Every scope gets the WANT_PROVIDER_LDAP flag on top of the flags the caller passes.
            DSOP_SCOPE_INIT_INFO scope = new DSOP_SCOPE_INIT_INFO
            {
                cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO)),
                flType = type,
                flScope = flags | DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_WANT_PROVIDER_LDAP
            };
            scope.FilterFlags.Uplevel.flBothModes = filter;
            // The downlevel filter is users whatever AllowedObjectTypes holds, and only the
            // uplevel filter follows it.
            scope.FilterFlags.flDownlevel = DSOP_DOWNLEVEL_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS;
            return scope;
        }

        /// <summary>
        /// Joined domain, external domain and user-entered locations each turn on both an uplevel
        /// and a downlevel scope type, and the others map to one type each.
        /// </summary>
        private static uint ScopeTypes(Locations locations)
        {
            uint types = 0;
            if ((locations & Locations.LocalComputer) != 0) types |= DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_TARGET_COMPUTER;
            if ((locations & Locations.JoinedDomain) != 0) types |= DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN | DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN;
            if ((locations & Locations.EnterpriseDomain) != 0) types |= DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN;
            if ((locations & Locations.GlobalCatalog) != 0) types |= DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_GLOBAL_CATALOG;
            if ((locations & Locations.ExternalDomain) != 0) types |= DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN | DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN;
            if ((locations & Locations.Workgroup) != 0) types |= DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_WORKGROUP;
            if ((locations & Locations.UserEntered) != 0) types |= DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_USER_ENTERED_UPLEVEL_SCOPE | DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_USER_ENTERED_DOWNLEVEL_SCOPE;
            return types;
        }

        private static uint ObjectFilter(ObjectTypes types)
        {
            uint filter = 0;
            if ((types & ObjectTypes.Users) != 0) filter |= DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_USERS;
            // Groups covers three security group kinds: global, universal and domain local.
            if ((types & ObjectTypes.Groups) != 0) filter |= DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_SE | DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_SE | DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE;
            if ((types & ObjectTypes.Computers) != 0) filter |= DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_COMPUTERS;
            if ((types & ObjectTypes.Contacts) != 0) filter |= DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_CONTACTS;
            if ((types & ObjectTypes.BuiltInGroups) != 0) filter |= DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_BUILTIN_GROUPS;
            if ((types & ObjectTypes.WellKnownPrincipals) != 0) filter |= DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_WELL_KNOWN_PRINCIPALS;
            if ((types & ObjectTypes.ServiceAccounts) != 0) filter |= DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_SERVICE_ACCOUNTS;
            return filter;
        }

        /// <summary>The picked objects: the DS_SELECTION_LIST (two counts, then the selections) of the data object.</summary>
        private static DirectoryObject[] ReadSelection(IDataObject data)
        {
            // The data object is asked for the selection list clipboard format, taking its whole
            // content.
            FORMATETC format = new FORMATETC
            {
                cfFormat = DataFormats.GetFormat(CLIPBOARD_FORMAT.CFSTR_DSOP_DS_SELECTION_LIST).Id,
                dwAspect = (uint)DVASPECT.DVASPECT_CONTENT,
                lindex = -1,
                tymed = 1
            };
            STGMEDIUM medium = new STGMEDIUM();
            Marshal.ThrowExceptionForHR(data.GetData(ref format, ref medium));
            IntPtr list = PInvoke.GlobalLock(medium.hGlobal);
            try
            {
                // The list starts with the item count. Selection i is read at 8 + i * size bytes,
                // past the two 4-byte counts, so the third selection is at 8 + 2 * size.
                int count = Marshal.ReadInt32(list);
                int size = Marshal.SizeOf(typeof(DS_SELECTION));
                DirectoryObject[] objects = new DirectoryObject[count];
                for (int i = 0; i < count; i++)
                {
                    DS_SELECTION selection = (DS_SELECTION)Marshal.PtrToStructure(list.OffsetWith(8 + i * size), typeof(DS_SELECTION));
                    objects[i] = new DirectoryObject { Name = selection.pwzName, Path = selection.pwzADsPath, SchemaClassName = selection.pwzClass, Upn = selection.pwzUPN };
                }
                return objects;
            }
            finally
            {
                // The global block is unlocked before the medium is released, even when reading a
                // selection throws.
                PInvoke.GlobalUnlock(medium.hGlobal);
                PInvoke.ReleaseStgMedium(ref medium);
            }
        }
    }

    /// <summary>Directory look-ups through Windows' name translation (a COM component of Windows).</summary>
    public static class DirectoryUtils
    {
        /// <summary>
        /// These are the type codes passed to the name translator's Init, Set and Get.
        /// </summary>
        private const int ADS_NAME_INITTYPE_GC = 3;
        private const int ADS_NAME_TYPE_USER_PRINCIPAL_NAME = 9;
        private const int ADS_NAME_TYPE_SID_OR_SID_HISTORY_NAME = 12;

        /// <summary>The user principal name of the account with the SID, as the global catalog has it.</summary>
        public static string GetUpnFromSid(SecurityIdentifier sid)
        {
            IADsNameTranslate translate = (IADsNameTranslate)Activator.CreateInstance(Type.GetTypeFromProgID("NameTranslate", true));
            // The translator is initialised against the global catalog with an empty path. The SID
            // goes in as its string form and the UPN comes out.
            translate.Init(ADS_NAME_INITTYPE_GC, string.Empty);
            translate.Set(ADS_NAME_TYPE_SID_OR_SID_HISTORY_NAME, sid.Value);
            return translate.Get(ADS_NAME_TYPE_USER_PRINCIPAL_NAME);
        }
    }
}
