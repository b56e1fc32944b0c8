/*
 * Runs every plug-in primitive tag profile over a piece of text and gathers the tags they find.
 * The profile list is loaded once through PluginManager and shared by all instances. Found tags
 * accumulate both in the instance's Tags and in the list the caller passes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CMS.Business.Doc;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Business.Archive;

namespace CMS.Business.Tag.Language.Interpreters
{
	public class PrimitiveTagInterpreter : ITagInterpreter
	{
		/// <summary>
		/// Loaded lazily with double-checked locking. The list is filled in a local and published
		/// only when complete, so other threads never see it half-built. If loading throws, it
		/// stays null and the next construction tries again.
		/// </summary>
		private static List <IPrimitiveTagInterpreterProfile> profiles = null ;
		private static object lockonthis = new object() ;
		private List <ITag> tags = new List<ITag>() ;

        public PrimitiveTagInterpreter()
        {
            try
            {
                if (profiles == null)
                {
                    lock (lockonthis)
                    {
                        if (profiles == null)
                        {
                            List<IPrimitiveTagInterpreterProfile> loaded = new List<IPrimitiveTagInterpreterProfile>();

                            PluginManager pluginManager =
                            new PluginManager();

                            pluginManager.PluginType = typeof(IPrimitiveTagInterpreterProfile);

                            pluginManager.InterfacePlugin = true;

                            ICollection collection = pluginManager.GetPlugins();

                            foreach (IPrimitiveTagInterpreterProfile profile in
                                collection)
                            {
                                loaded.Add(profile);
                            }

                            profiles = loaded;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

		public List<ITag> Tags
		{
			get
			{
				return tags ;
			}
		}

		/// <summary>
		/// Always a new empty list, because this interpreter reports no compiler output.
		/// </summary>
		public List<ICompilerOutput> CompilerOutput
		{
			get
			{
				return new List<ICompilerOutput>() ;
			}
		}

		/// <summary>
		/// Passes no nodes, no document and a throwaway result list, so the results are visible
		/// only through Tags.
		/// </summary>
		public InterpretState Interpret(string data)
		{
			List<ITag> tags = new List<ITag>() ;

			return Interpret(data, new List<IDocumentNode>(),
				null, ref tags) ;
		}

		/// <summary>
		/// Returns Data in every case, including empty input and failure. Each profile's tags are
		/// added in profile order.
		/// </summary>
		public InterpretState Interpret(string data, List<IDocumentNode> nodes, 
			ITagDocument tagDocument, ref List<ITag> tags)
		{
			try
			{
				if (string.IsNullOrEmpty(data))
				{
					return InterpretState.Data ;
				}

				foreach (IPrimitiveTagInterpreterProfile profile in profiles)
				{
					List<ITag> tats = profile.Interpret(data) ;
					TagHelper.Add(tats, this.tags) ;
					TagHelper.Add(tats, tags) ;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e) ;
				Console.ReadLine() ;
			}

			return InterpretState.Data ;
		}

		/// <summary>
		/// Identifies this interpreter by the Simple profile's name.
		/// </summary>
		public TagId CurrentTagId
		{
			get
			{
				return TagId.Instance(Convert.ToString(TagProfile.Simple)) ;
			}
		}
	}
}
