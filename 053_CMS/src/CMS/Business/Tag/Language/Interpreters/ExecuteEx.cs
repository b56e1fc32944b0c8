/*
 * InterpretationDataEx holds a list of document nodes together with a flat list of their fonts. A
 * font is skipped only when its id matches the font added just before it. UniqueTagIdFactory is a
 * single shared instance that turns strings, or a new random GUID, into TagId values.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag.Language.Interpreters
{
   public class InterpretationDataEx
   {
      public List<IDocumentNode> nodes = null;
      public List<IDocumentNodeFont> fonts = null;

      public InterpretationDataEx()
      {
         nodes = new List<IDocumentNode>();
         fonts = new List<IDocumentNodeFont>();
      }

      /// <summary>
      /// The this() call creates both lists first. The field then points at the caller's list, and
      /// fonts is filled from every node's NodeFonts in order.
      /// </summary>
      public InterpretationDataEx(List<IDocumentNode> nodes) : this()
      {
         this.nodes = nodes;
         foreach (var node in nodes)
         {
            Add(node.NodeFonts);
         }
      }

      public void Add(List<IDocumentNodeFont> fonts)
      {
         foreach (var font in fonts)
         {
            Add(font);
         }
      }

      public void Add(IDocumentNodeFont font)
      {
         // Only neighbouring duplicates are dropped, ignoring case. For example, font ids A, a, B,
         // A are stored as A, B, A.
         if (fonts.Count == 0 || String.Compare(fonts[fonts.Count - 1].Id, font.Id, true) != 0)
         {
            fonts.Add(font);
         }
      }
   }
   public class UniqueTagIdFactory
   {
      private static UniqueTagIdFactory instance = new UniqueTagIdFactory();

      private UniqueTagIdFactory()
      {

      }

      public static UniqueTagIdFactory Instance
      {
         get
         {
            return instance;
         }
      }


      public TagId Random
      {
         get
         {
            // Each read makes a new GUID, so two reads give ids built from different strings.
            return instance.Get(Convert.ToString(System.Guid.NewGuid()));
         }
      }

      public TagId Get(string data)
      {
         return TagId.Instance(data);
      }
   }
}
