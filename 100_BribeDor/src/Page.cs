/*
 * Turns the connected elements of a page image into sections, rows, words and character columns,
 * then orders them and writes them out as text. ElementList feeds CalculateSections, which gathers
 * elements into sections by growing padded boxes and merges sections that touch. CalculateRows
 * then moves each section's elements into rows, CalculateWords splits rows into words of ElementX
 * copies at gaps wider than a per-row threshold, and CalculateColumns joins stacked or heavily
 * overlapping elements inside a word. The steps must run in that order, since each one empties or
 * rebuilds the lists the next one reads, and hashList holds the pixel matrices that merging
 * extends. SetPrint fixes a reading order and ToString assembles the chosen character codes, while
 * the nested Word and ElementX types carry the rules that pick among a character's case candidates
 * and twins.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Management;

namespace BribeDor
{
	/// <summary>
	/// Summary description for Page.
	/// </summary>
	public sealed partial class Page
	{
		/// <summary>
		/// Fraction of a word's height used as its top and bottom margin in SetWordMargins; a
		/// 30-pixel word gets 30 × 0.14 = 4.2, which rounds to 4.
		/// </summary>
		private const decimal MarginRatio = 0.14m;
		/// <summary>
		/// Fraction of an element's width added to its left and right when CalculateSections looks
		/// for neighbours; with 0.5, a 20-pixel-wide element reaches 10 pixels further on each
		/// side.
		/// </summary>
		private double sectionHorizontalSpace;
		/// <summary>
		/// Fraction of an element's height added above and below it in the same neighbour search.
		/// </summary>
		private double sectionVerticalSpace;
		/// <summary>
		/// Fraction of an element's larger side added to its left and right in CalculateRows; rows
		/// get no vertical padding, so only elements whose vertical spans already meet can join a
		/// row.
		/// </summary>
		private double rowSpace;
		/// <summary>
		/// Sections in the order the last step left them: top-to-bottom and left-to-right after
		/// CalculateSections, by PrintOrder after SetPrint with ColumnFormat.
		/// </summary>
		private ArrayList sectionList;
		/// <summary>
		/// Input elements for CalculateSections, which removes each element as it places it in a
		/// section.
		/// </summary>
		private ArrayList elementList;
		/// <summary>
		/// Collects every row when SetRowPrint pools the page into a single section; its RowList
		/// becomes that section's RowList.
		/// </summary>
		private PageRow pageRow = new PageRow();
		/// <summary>
		/// The four counts are filled by CalculateCounts; ColumnCount counts the ElementX entries
		/// left in words after column processing.
		/// </summary>
		public int SectionCount;
		public int RowCount;
		public int WordCount;
		public int ColumnCount;
		/// <summary>
		/// When true, WriteStatus prints each stage's status with the time; set through SetDebug.
		/// </summary>
		private bool debug;
		public Segment SG = new Segment();
		public Mapping MP = new Mapping();
		/// <summary>
		/// Draws rectangles through SetSquare for the debugging bitmaps; THICKNESS is set before
		/// each drawing run.
		/// </summary>
		private BMP bmp = new BMP();
		private bool loaded;
		/// <summary>
		/// Maps an element's HashTableIndex to a HashValue holding its pixel matrices;
		/// MergeElements reads two entries and adds one for each combination.
		/// </summary>
		private Hashtable hashList;
		/// <summary>
		/// Passed to the Character that MergeElements creates to resample a combined matrix.
		/// </summary>
		private bool thinCharacters;
		private int maximumCharacters;
		private int maximumSize;
		private int minimumSize;
		/// <summary>
		/// Size bounds read by RemoveInvalidColumns, which deletes any element whose width or
		/// height falls outside them.
		/// </summary>
		private int maximumWidth;
		private int minimumWidth;
		private int maximumHeight;
		private int minimumHeight;

		#region Public Methods

		public void Initilialize( )
		{
			// Only the contents are cleared; the same list objects stay assigned, so anything
			// holding them sees them empty.
			SectionList.Clear( );
			ElementList.Clear( );
		}


		/// <summary>
		/// Get the Sections of the Page.
		/// </summary>
		/// <returns></returns>
		public bool CalculateSections( )
		{
			// Builds sections by flood fill: the first element left in ElementList seeds a
			// section, and every element whose box meets the padded box of an element already in
			// the section is pulled in and padded in turn until none joins. ElementList is emptied
			// as elements move into sections, so it must be refilled before another run. Merging
			// and renumbering follow; the result is true, and any exception comes back as an
			// OCR_Exception.
			WriteStatus( Strings.SectionsStart );
			// Work queue of elements already in the current section whose neighbourhood has not
			// yet been searched; an element leaves it once its padded box has been compared with
			// every remaining element.
			ArrayList vars_g_List = new ArrayList( );
			Section vars_s_Section;
			Element vars_g_Element;
			Element vars_q_Element;
			bool vars_b_Found = false;
			// None of the three loop flags is ever set to false; each loop ends through a break.
			bool vars_i_Loop = true;
			bool vars_j_Loop = true;
			bool vars_k_Loop = true;
			int vars_p_Elements = ElementList.Count;
			int vars_n_Section = -1;
			int vars_h_Index = 0;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;
			SectionList.Clear( );
			vars_g_List.Clear( );
			try
			{
				while( vars_i_Loop )
				{
					vars_n_Section++;
					// Each pass of this loop moves at least its seed out of ElementList, so the
					// empty-list test ends the loop before the section counter can pass the
					// element count captured at the start.
					if( vars_n_Section > vars_p_Elements || ElementList.Count == 0 )
						break;
					vars_s_Section = new Section( vars_n_Section );
					SectionList.Add( vars_s_Section );

					// The seed is whichever element is first in ElementList now, so section
					// numbers follow input order until RenumberSections reassigns them by
					// position.
					vars_g_Element = ( Element )ElementList[ 0 ];
					vars_g_Element.SectionNumber = vars_n_Section;
					vars_g_List.Add( vars_g_Element );
					vars_s_Section.ElementList.Add( vars_g_Element ); 
					ElementList.Remove( vars_g_Element );

					while( vars_j_Loop )
					{
						if( vars_g_List.Count == 0 )
							break;
						// Every element taken from the queue searches ElementList from its start,
						// because elements that missed an earlier queued element's box can still
						// meet this one.
						vars_h_Index = 0;
						vars_g_Element = ( Element )vars_g_List[ vars_h_Index ];
						vars_g_List.Remove( vars_g_Element );
						// Pads the box by a fraction of the element's own size: with X0 = 100, X1
						// = 119, Width = 20 and sectionHorizontalSpace = 0.5, the window runs from
						// 90 to 129. Convert.ToInt32 rounds half to even, so a padding of 2.5
						// becomes 2.
						x0 = vars_g_Element.X0 - Convert.ToInt32( vars_g_Element.Width * sectionHorizontalSpace );
						y0 = vars_g_Element.Y0 - Convert.ToInt32( vars_g_Element.Height * sectionVerticalSpace );
						x1 = vars_g_Element.X1 + Convert.ToInt32( vars_g_Element.Width * sectionHorizontalSpace );
						y1 = vars_g_Element.Y1 + Convert.ToInt32( vars_g_Element.Height * sectionVerticalSpace );
						// Only the left and top edges are clamped to zero; the right and bottom
						// may run past the image, which the intersection test accepts as it is.
						if( x0 < 0 )
							x0 = 0;
						if( y0 < 0 )
							y0 = 0;

						while( vars_k_Loop )
						{
							if( ElementList.Count == 0 )
								break;

							vars_q_Element = ( Element )ElementList[ vars_h_Index ];

							// Inclusive intersection test: boxes that share only an edge pixel
							// count as meeting, so an element whose X1 equals the window's x0
							// joins the section.
							if( vars_q_Element.X1 >= x0 && vars_q_Element.X0 <= x1 && vars_q_Element.Y1 >= y0 && vars_q_Element.Y0 <= y1 )
							{
								vars_b_Found = false;
								// An element whose ID is already queued is not added again; it
								// only moves the scan index forward.
								foreach( Element Element1 in vars_g_List )
								{
									if( Element1.ID == vars_q_Element.ID )
									{
										vars_b_Found = true;  break;
									}
								}//end foreach
								if( vars_b_Found == false )
								{
									vars_q_Element.SectionNumber = vars_n_Section;
									vars_g_List.Add( vars_q_Element );
									vars_s_Section.ElementList.Add( vars_q_Element );
									// Removing the element slides the next one into the current
									// index, so vars_h_Index stays put and that element is tested
									// next; only a miss or a duplicate advances the index.
									ElementList.Remove( vars_q_Element );
								}
								else
									vars_h_Index++;
							}
							else
								vars_h_Index++;

							// Once the index passes the end, every remaining element has been
							// compared with this queued element and the middle loop takes the next
							// one from the queue.
							if( vars_h_Index >= ElementList.Count )
								break;
						}//end while

					}//end while

				}// for ... 

				// Merging comes first because it deletes sections and re-sorts the list;
				// RenumberSections then hands out 0, 1, 2 … in top-to-bottom, left-to-right order
				// over the survivors.
				MergeSections( );
				RenumberSections( );

				WriteStatus( Strings.SectionsEnd );
			}
			catch( Exception ex )
			{
				// Any failure in grouping, merging or renumbering is rethrown as an OCR_Exception
				// whose message starts with Strings.SectionsError.
				throw new Errors.OCR_Exception( Strings.SectionsError + ex.Message );
			}//end catch

			return true;
		}//end CalculateSections

		/// <summary>
		/// Merge sections.
		/// </summary>
		/// <returns></returns>
		private void MergeSections( )
		{
			// Repeats whole passes until a pass merges nothing, because a merge grows a section
			// and can bring it into contact with sections tested earlier; boxes are refreshed only
			// at the top of each pass.
			bool vars_i_Loop = true;
			if( SectionList.Count == 0 ) { return; }

			while( vars_i_Loop )
			{
				vars_i_Loop = false;
				SetSectionBoundaries( );

				foreach( Section Section3 in this.SectionList )
				{
					// Sections absorbed earlier stay in the list until the passes end and are
					// skipped here.
					if( Section3.Status == Section.Section_Status.Deleted )
						continue;

					foreach( Section Section2 in this.SectionList )
					{
						// Each unordered pair is visited twice, once in each role, so a one-sided
						// test such as IsAdjacentSection, which looks only to the right of the
						// base, still finds a neighbour on the left when the roles swap.
						if( Section3.SectionNumber != Section2.SectionNumber &&
							Section3.Status != Section.Section_Status.Deleted &&
							Section2.Status != Section.Section_Status.Deleted )
						{
							/// Merge two sections if they are connected.
							if( IsNestedSection( Section3, Section2 ) ||
								IsAdjacentSection( Section3, Section2 ) ||
								IsOverlappingSection( Section3, Section2 ) )
							{
								vars_i_Loop = true;
								// The absorbed section is only flagged, because removing from
								// SectionList while the foreach loops enumerate it would make the
								// ArrayList enumerator throw InvalidOperationException; flagged
								// entries are removed after the passes.
								Section2.Status = Section.Section_Status.Deleted;
								for( int b = 0; b < Section2.ElementList.Count; b++ )
								{
									Element vars_b_Element = ( Element )Section2.ElementList[ b ];
									// Section3's box is not widened here; later tests in the same
									// pass still use its old box until the next pass's
									// SetSectionBoundaries.
									Section3.ElementList.Add( vars_b_Element );
								}//end for
								// Keeps the absorbing section's elements in Element.CompareTo
								// order, by top edge and then by left edge.
								Section3.ElementList.Sort( );
							}
						}//end if
					}//end foreach
				}//end foreach
			}//end while

			/// Remove deleted sections from Section List. 
			vars_i_Loop = true;
			int vars_t_i = 0;
			Section Section1;

			// Compacts the list: RemoveAt shifts the next entry into the same index, so the index
			// moves on only past sections that are kept.
			while( vars_i_Loop )
			{
				if( vars_t_i >= this.SectionList.Count )
					break;
				Section1 = ( Section )this.SectionList[ vars_t_i ];
				if( Section1.Status == Section.Section_Status.Deleted )
					this.SectionList.RemoveAt( vars_t_i );
				else
					vars_t_i++;
			}//end while

			// Boxes are recomputed for the survivors, then the list is sorted by
			// Section.CompareTo, by Y0 and then X0.
			SetSectionBoundaries( );
			this.SectionList.Sort( );
		}//end MergeSections

		/// <summary>
		/// Sets the boundary rectangles for each section.
		/// </summary>
		/// <returns></returns>
		private void SetSectionBoundaries( )
		{
			// Gives each section the union of its elements' boxes: the first element sets all four
			// edges and each later one can only widen them. Sorting here also leaves sections and
			// their elements in top-to-bottom, left-to-right order.
			bool vars_i_First = true;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;
			if( SectionList.Count == 0 ) { return; }

			this.SectionList.Sort( );
			foreach( Section vars_s_Section in this.SectionList )
			{
				vars_s_Section.ElementList.Sort( );
				vars_i_First = true;

				foreach( Element Element2 in vars_s_Section.ElementList )
				{
					if( vars_i_First == true )
					{
						x0 = Element2.X0;
						y0 = Element2.Y0;
						x1 = Element2.X1;
						y1 = Element2.Y1;
						vars_i_First = false;
					}
					else
					{
						if( Element2.X0 < x0 ) { x0 = Element2.X0; }
						if( Element2.Y0 < y0 ) { y0 = Element2.Y0; }
						if( Element2.X1 > x1 ) { x1 = Element2.X1; }
						if( Element2.Y1 > y1 ) { y1 = Element2.Y1; }
					}
				}//end foreach
				vars_s_Section.X0 = x0;
				vars_s_Section.Y0 = y0;
				vars_s_Section.X1 = x1;
				vars_s_Section.Y1 = y1;
				// SetSize turns the new edges into inclusive pixel counts for Width and Height.
				vars_s_Section.SetSize( );
			}//end foreach
		}//end SetSectionBoundaries


		/// <summary>
		/// Resets the values for Section numbers.
		/// </summary>
		private void RenumberSections( )
		{
			// Numbers sections 0, 1, 2 … in Section.CompareTo order. Boxes starting at (20,10),
			// (300,10) and (0,50), given as (X0,Y0), get 0, 1 and 2: the two with Y0 = 10 come
			// first and are split by X0. The closing sort by SectionNumber keeps that same order.
			int vars_g_Loc = 0;
			this.SectionList.Sort( );
			foreach( Section vars_s_Section in this.SectionList )
			{
				vars_s_Section.SectionNumber = vars_g_Loc;
				vars_g_Loc++;
			}//end foreach
			this.SectionList.Sort( new SectionSort( ( int )SectionSort.SortOrder.SectionNumber ) );
		}//end RenumberSections


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBitmap"></param>
		/// <returns></returns>
		public Bitmap SectionBitmap( Bitmap pBitmap )
		{
			// Draws every section's box for inspection. The bitmap goes to SetSquare by ref, so
			// the method returns whatever that variable refers to after the last call.
			Bitmap vars_b_OutBitmap = pBitmap;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;
			foreach( Section vars_s_Section in this.SectionList )
			{
				bmp.THICKNESS = 1;
				x0 = vars_s_Section.X0;
				y0 = vars_s_Section.Y0;
				x1 = vars_s_Section.X1;
				y1 = vars_s_Section.Y1;
				bmp.SetSquare( ref vars_b_OutBitmap, x0, y0, x1, y1 );
			}
			return vars_b_OutBitmap;
		}//end SectionBitmap



		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBitmap"></param>
		/// <returns></returns>
		public Bitmap PageBitmap( Bitmap pBitmap )
		{
			Bitmap vars_b_OutBitmap = pBitmap;
			// -1 marks an edge not yet set, so the first section supplies all four values and
			// later ones can only widen the page box; with no sections the four -1 values reach
			// SetSquare unchanged.
			int x0 = -1;
			int y0 = -1;
			int x1 = -1;
			int y1 = -1;
			foreach( Section vars_s_Section in this.SectionList )
			{
				if( x0 < 0 || x0 > vars_s_Section.X0 ) { x0 = vars_s_Section.X0; }
				if( y0 < 0 || y0 > vars_s_Section.Y0 ) { y0 = vars_s_Section.Y0; }
				if( x1 < 0 || x1 < vars_s_Section.X1 ) { x1 = vars_s_Section.X1; }
				if( y1 < 0 || y1 < vars_s_Section.Y1 ) { y1 = vars_s_Section.Y1; }
			}

			bmp.THICKNESS = 1;
			bmp.SetSquare( ref vars_b_OutBitmap, x0, y0, x1, y1 );

			return vars_b_OutBitmap;
		}//add PageBitmap

		/// <summary>
		/// Detects nested sections.
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsNestedSection( Section pBase, Section pTarget )
		{
			// True when the target lies inside the base, or lies within the base on one axis while
			// starting inside it or crossing its near edge on the other. Base (0,0)–(100,50) and
			// target (10,40)–(90,80): the target's X span sits inside 0–100 and its top, 40, falls
			// between 0 and 50, so the second clause matches although the target reaches well
			// below the base.
			if( pTarget.X0 >= pBase.X0 && pTarget.Y0 >= pBase.Y0 && pTarget.X1 <= pBase.X1 && pTarget.Y1 <= pBase.Y1 ||
				pTarget.X0 >= pBase.X0 && pTarget.X1 <= pBase.X1 && pTarget.Y0 >= pBase.Y0 && pTarget.Y0 <= pBase.Y1 ||
				pTarget.X0 >= pBase.X0 && pTarget.X1 <= pBase.X1 && pTarget.Y0 <= pBase.Y0 && pTarget.Y1 >= pBase.Y0 ||
				pTarget.Y0 >= pBase.Y0 && pTarget.Y1 <= pBase.Y1 && pTarget.X0 >= pBase.X0 && pTarget.X0 <= pBase.X1 ||
				pTarget.Y0 >= pBase.Y0 && pTarget.Y1 <= pBase.Y1 && pTarget.X0 <= pBase.X0 && pTarget.X1 >= pBase.X0 )
			{
				return true;
			}
			return false;
		}//end IsNestedSection


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsAdjacentSection( Section pBase, Section pTarget )
		{
			int vars_a_Space = 0;
			// Only a target wholly to the right of the base that shares some of its pixel rows is
			// considered; MergeSections also calls this with the roles swapped, which covers a
			// target on the left.
			if( pTarget.Y0 <= pBase.Y1 && pTarget.Y1 >= pBase.Y0 && pTarget.X0 > pBase.X1 )
			{
				// Gap counted so that boxes with one empty column between them give 2. With base
				// X1 = 200 and target X0 = 215 the gap is 16; if the larger average element height
				// is 12, the limit is Convert.ToInt32(18.0) = 18, and 16 < 18 makes them adjacent.
				vars_a_Space = pTarget.X0 - pBase.X1 + 1;
				int vars_b_Height = GetLargerAverageHeight( pBase, pTarget );
				if( vars_a_Space < Convert.ToInt32( vars_b_Height * 1.5 ) )
				{
					return true;
				}
			}
			return false;
		}//end IsAdjacentSection


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsOverlappingSection( Section pBase, Section pTarget )
		{
			int vars_a_Top = 0;
			int vars_b_Bottom = 0;
			int vars_c_Left = 0;
			int vars_d_Right = 0;
			int vars_e_TotalPixels = 0;
			int vars_f_Rectangle = 0;
			try
			{
				// Sections whose boxes do not intersect are never overlapping; the inclusive
				// bounds let edge-touching boxes through to the next step.
				if( pTarget.X0 > pBase.X1 || pTarget.X1 < pBase.X0 ||
					pTarget.Y0 > pBase.Y1 || pTarget.Y1 < pBase.Y0 ) { return false; }

				// Measures how far the target sticks out past each side of the base; a side where
				// it stays inside contributes 0.
				if( pTarget.X1 > pBase.X1 ) { vars_d_Right = pTarget.X1 - pBase.X1; }
				if( pTarget.X0 < pBase.X0 ) { vars_c_Left = pBase.X0 - pTarget.X0; }
				if( pTarget.Y0 < pBase.Y0 ) { vars_a_Top = pBase.Y0 - pTarget.Y0; }
				if( pTarget.Y1 > pBase.Y1 ) { vars_b_Bottom = pTarget.Y1 - pBase.Y1; }

				// Approximate pixel area of the overhang, horizontal overhang weighted by the
				// target's width and vertical overhang by its height. For a target 100 wide and 20
				// tall the limit is 0.1 × 2000 = 200: sticking out 1 pixel to the right gives 100
				// and merges, 3 pixels give 300 and do not.
				vars_e_TotalPixels = pTarget.Width * vars_c_Left + pTarget.Width * vars_d_Right +
									 pTarget.Height * vars_a_Top + pTarget.Height * vars_b_Bottom;
				vars_f_Rectangle = Convert.ToInt32( 0.1 * ( pTarget.Width * pTarget.Height ) );

				// A target with no overhang returns false here, leaving full enclosure to
				// IsNestedSection; a target of five pixels or fewer rounds the limit to 0 and also
				// returns false.
				if( vars_e_TotalPixels == 0 || vars_f_Rectangle == 0 )
					return false;

				if( vars_e_TotalPixels <= vars_f_Rectangle )
					return true;

				return false;
			}
			catch( Exception )
			{
				// Any exception during the test counts as no overlap, so the merge pass carries
				// on.
				return false;
			}//end catch
		}//end IsOverlappingSection



		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsSectionAbove( Section pBase, Section pTarget )
		{
			int vars_a_Space = 0;
			if( pTarget.Y1 < pBase.Y0 && pTarget.X0 >= pBase.X0 && pTarget.X1 <= pBase.X1 && pTarget.ElementList.Count == 1 )
			{
				vars_a_Space = pTarget.X0 - pBase.X1 + 1;
				int vars_b_Height = GetLargerAverageHeight( pBase, pTarget );
				if( vars_a_Space < Convert.ToInt32( vars_b_Height * 1.5 ) )
				{
					return true;
				}
			}
			return false;
		}//end IsSectionAbove


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private int GetLargerAverageHeight( Section pBase, Section pTarget )
		{
			// Averages element heights per section with integer division and returns the larger
			// average: heights 10 and 11 give 21 / 2 = 10, heights 12 and 13 give 12, so 12 is
			// returned. Each section needs at least one element, as every section from
			// CalculateSections has, or the division throws DivideByZeroException.
			int vars_a_AverageBase = 0;
			int vars_b_AverageBase2 = 0;
			int vars_c_AverageTarget = 0;
			int vars_d_AverageTarget2 = 0;
			int vars_e_Large = 0;

			foreach( Element vars_i_Element in pBase.ElementList )
			{
				vars_a_AverageBase = vars_a_AverageBase + vars_i_Element.Height;
				vars_b_AverageBase2 = vars_b_AverageBase2 + 1;
			}
			vars_c_AverageTarget = Convert.ToInt32( vars_a_AverageBase / vars_b_AverageBase2 );
			vars_a_AverageBase = 0;
			vars_b_AverageBase2 = 0;
			foreach( Element vars_i_Element in pTarget.ElementList )
			{
				vars_a_AverageBase = vars_a_AverageBase + vars_i_Element.Height;
				vars_b_AverageBase2 = vars_b_AverageBase2 + 1;
			}
			vars_d_AverageTarget2 = Convert.ToInt32( vars_a_AverageBase / vars_b_AverageBase2 );

			if( vars_c_AverageTarget >= vars_d_AverageTarget2 )
				vars_e_Large = vars_c_AverageTarget;
			else
				vars_e_Large = vars_d_AverageTarget2;

			return vars_e_Large;
		}//end GetLargerAverageHeight



		/// <summary>
		/// 
		/// </summary>
		/// <param name="pSection"></param>
		/// <param name="pBase"></param>
		/// <returns></returns>
		private bool FindSection( int pSection, ref Section pBase )
		{
			bool vars_b_Found = false;
			Section vars_s_FoundSection = null;
			foreach( Section vars_s_Section in this.SectionList )
			{
				if( vars_s_Section.SectionNumber == pSection )
				{
					vars_s_FoundSection = vars_s_Section;
					vars_b_Found = true;  break;
				}
			}
			pBase = vars_s_FoundSection;
			return vars_b_Found;
		}//end FindSection


		#endregion

		/// <summary>
		/// Get the Rows of the Page.
		/// </summary>
		/// <returns></returns>
		public bool CalculateRows( )
		{
			// Works section by section: the leftmost remaining element seeds a row, and the row
			// grows sideways through elements whose vertical span meets a padded window around an
			// element already in it. Each section's ElementList is emptied into its rows, so this
			// needs CalculateSections first and one run per grouping. Rows are then merged, sized,
			// renumbered and sorted; failures come back as OCR_Exception.
			WriteStatus( Strings.RowsStart );
			SectionRow vars_m_SectionRow;
			ArrayList vars_g_List = new ArrayList( );
			Element vars_g_Element;
			Element vars_q_Element;
			bool vars_b_Found = false;
			bool vars_i_Loop = true;
			bool vars_j_Loop = true;
			bool vars_k_Loop = true;
			int vars_p_Elements = 0;
			int vars_n_Row = -1;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;
			int vars_h_Index = 0;
			int vars_s_Size = 0;

			vars_g_List.Clear( );

			try
			{
				foreach( Section Section0 in SectionList )
				{
					// Rows are rebuilt from nothing; their elements come only from the section's
					// ElementList.
					Section0.RowList.Clear( );

					vars_p_Elements = Section0.ElementList.Count;
					// Sorting by X0 makes every row start from the leftmost element still
					// unassigned, so rows grow from left to right.
					Section0.ElementList.Sort( new ElementSort( ( int )ElementSort.SortOrder.X0 ) );
					vars_n_Row = -1;
					while( vars_i_Loop )
					{
						vars_n_Row++;
						// As in CalculateSections, each pass removes at least one element, so the
						// empty-list test ends the loop before the row counter passes the captured
						// element count.
						if( vars_n_Row > vars_p_Elements || Section0.ElementList.Count == 0 )
							break;
						vars_m_SectionRow = new SectionRow( vars_n_Row );
						vars_g_Element = ( Element )Section0.ElementList[ 0 ];
						vars_g_Element.RowNumber = vars_n_Row;
						Section0.RowList.Add( vars_m_SectionRow );
						vars_m_SectionRow.ElementList.Add( vars_g_Element );
						vars_g_List.Add( vars_g_Element ); 
						Section0.ElementList.Remove( vars_g_Element );


						while( vars_j_Loop )
						{
							if( vars_g_List.Count == 0 )
								break;
							vars_h_Index = 0;

							/// Get Element from List.
							vars_g_Element = ( Element )vars_g_List[ vars_h_Index ];

							/// Calculate the distance boundary to next Element
							/// in the same row.
							if( vars_g_Element.Height > vars_g_Element.Width )
								vars_s_Size = vars_g_Element.Height;
							else
								vars_s_Size = vars_g_Element.Width;

							// The window is padded sideways by the element's larger side times
							// rowSpace: an element 8 wide and 12 tall with rowSpace 1.0 reaches 12
							// pixels past each side. The vertical bounds are the element's own, so
							// only elements sharing at least one pixel row with it can join.
							x0 = vars_g_Element.X0 - Convert.ToInt32( vars_s_Size * rowSpace );
							y0 = vars_g_Element.Y0;
							x1 = vars_g_Element.X1 + Convert.ToInt32( vars_s_Size * rowSpace );
							y1 = vars_g_Element.Y1;

							/// Remove Element from List.
							vars_g_List.Remove( vars_g_Element );
							vars_h_Index = 0;
							
							while( vars_k_Loop )
							{
								// Stops scanning when the section has no elements left or the
								// index has passed the end.
								if( Section0.ElementList.Count == 0 || vars_h_Index >= Section0.ElementList.Count )
									break;

								vars_q_Element = ( Element )Section0.ElementList[ vars_h_Index ];

								// The same inclusive intersection as in CalculateSections, against
								// the horizontally padded window.
								if( vars_q_Element.X1 >= x0 && vars_q_Element.X0 <= x1 && vars_q_Element.Y1 >= y0 && vars_q_Element.Y0 <= y1 )
								{
									vars_b_Found = false;
									foreach( Element Element1 in vars_g_List )
									{
										if( Element1.ID == vars_q_Element.ID )
										{
											vars_b_Found = true;  break;
										}
									}//end foreach
									if( vars_b_Found == false )
									{
										vars_q_Element.RowNumber = vars_n_Row;
										vars_g_List.Add( vars_q_Element );
										vars_m_SectionRow.ElementList.Add( vars_q_Element );
										Section0.ElementList.Remove( vars_q_Element );
									}
									else
										vars_h_Index++;

									// Skips the increment below: after a removal the next element
									// has slid into this index, and after a duplicate the index
									// was already advanced.
									continue;
								}

								vars_h_Index++;
							}//end while

						}//end while

					}// for ...

					/// Merge rows.
					MergeRows( Section0 );

					/// Set size parameters for each row.
					SetRowBoundaries( Section0 );

					/// Reset row numbers.
					RenumberRows( Section0 );

					// Leaves the rows in SectionRow.CompareTo order, top to bottom and then left
					// to right, which is also the order RenumberRows numbered them in.
					Section0.RowList.Sort( );
				}//end foreach
				WriteStatus( Strings.RowsEnd );
				return true;
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.RowsError + ex.Message );
			}//end catch
		}//end CalculateRows


		/// <summary>
		/// Merge Rows in a section.
		/// </summary>
		/// <param name="Section0"></param>
		/// <returns></returns>
		private bool MergeRows( Section Section0 )
		{
			// Absorbs small fragments into neighbouring rows pass after pass until a pass merges
			// nothing, then removes the absorbed rows. Returns false without work for a section
			// with no rows; failures become OCR_Exception.
			bool vars_i_Loop = true;

			try
			{
				if( Section0.RowList.Count == 0 ) { return false; }

				while( vars_i_Loop )
				{
					vars_i_Loop = false;
					// Boxes and numbers are refreshed at the start of each pass because the tests
					// compare boxes and choose rows by RowNumber, and the last pass may have grown
					// or deleted rows.
					SetRowBoundaries( Section0 );
					RenumberRows( Section0 );

					foreach( SectionRow vars_o_Section in Section0.RowList )
					{
						if( vars_o_Section.Status == SectionRow.Row_Status.Deleted )
							continue;
						foreach( SectionRow vars_m_SectionRow in Section0.RowList )
						{
							// Rows are told apart by RowNumber, which RenumberRows has just made
							// unique within the section.
							if( vars_o_Section.RowNumber == vars_m_SectionRow.RowNumber )
								continue;

							if( vars_o_Section.Status == SectionRow.Row_Status.Deleted )
								continue;

							if( vars_m_SectionRow.Status == SectionRow.Row_Status.Deleted )
								continue;

							// Every one of the three tests accepts only a target of one or two
							// elements, so a row of three or more is never absorbed; the enclosing
							// and overlapping tests also require pSectionRow to be the
							// best-fitting row for the target's first element.
							if( IsNestedRow( Section0, vars_o_Section, vars_m_SectionRow ) ||
								IsOverlappingRow( Section0, vars_o_Section, vars_m_SectionRow ) ||
								IsRowJustAbove( Section0, vars_o_Section, vars_m_SectionRow ) )
							{
								vars_i_Loop = true;
								vars_m_SectionRow.Status = SectionRow.Row_Status.Deleted;
								for( int b = 0; b < vars_m_SectionRow.ElementList.Count; b++ )
								{
									Element vars_b_Element2 = ( Element )vars_m_SectionRow.ElementList[ b ];
									vars_o_Section.ElementList.Add( vars_b_Element2 );
								}//end for
								vars_o_Section.ElementList.Sort( );
								// Refreshing boxes right after each merge lets the rest of this
								// pass test against the absorbing row's grown box.
								SetRowBoundaries( Section0 );
							}
						}//end for
					}//end foreach Section0.RowList
				}//end while

				// Remove deleted rows from Section.RowList.
				vars_i_Loop = true;
				int vars_t_y = 0;
				int vars_u_i = 0;
				int vars_v_i = 0;
				SectionRow vars_w_Row;

				// The compaction runs at most the original row count times; RemoveAt shifts the
				// next row into the current index, so the index advances only past rows that are
				// kept.
				vars_v_i = Section0.RowList.Count;
				while( vars_i_Loop )
				{
					if( vars_u_i >= vars_v_i || vars_t_y >= Section0.RowList.Count )
						break;
					vars_w_Row = ( SectionRow )Section0.RowList[ vars_t_y ];
					if( vars_w_Row.Status == SectionRow.Row_Status.Deleted )
						Section0.RowList.RemoveAt( vars_t_y );
					else  vars_t_y++;
					vars_u_i++;
				}//end while
				SetRowBoundaries( Section0 );
				// Final order is SectionRow.CompareTo order, by Y0 and then X0.
				Section0.RowList.Sort( );
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.MergeRowsError + ex.Message );
			}//end catch

			return true;
		}//end MergeRows


		/// <summary>
		/// Merge small rows that lie just above a larger row
		/// of the same section.
		/// </summary>
		/// <param name="Section0"></param>
		/// <returns></returns>
		private bool MergeSmallRows( Section Section0 )
		{
			bool vars_i_Loop = true;

			try
			{
				if( Section0.RowList.Count == 0 ) { return false; }

				while( vars_i_Loop )
				{
					vars_i_Loop = false;

					foreach( SectionRow vars_o_Section in Section0.RowList )
					{
						if( vars_o_Section.Status == SectionRow.Row_Status.Deleted )
							continue;
						foreach( SectionRow vars_m_SectionRow in Section0.RowList )
						{
							if( vars_o_Section.RowNumber == vars_m_SectionRow.RowNumber )
								continue;

							if( vars_o_Section.Status == SectionRow.Row_Status.Deleted )
								continue;

							if( vars_m_SectionRow.Status == SectionRow.Row_Status.Deleted )
								continue;

							if( IsRowJustAbove( Section0, vars_o_Section, vars_m_SectionRow ) )
							{
								vars_i_Loop = true;
								vars_m_SectionRow.Status = SectionRow.Row_Status.Deleted;
								for( int b = 0; b < vars_m_SectionRow.ElementList.Count; b++ )
								{
									Element vars_b_Element2 = ( Element )vars_m_SectionRow.ElementList[ b ];
									vars_o_Section.ElementList.Add( vars_b_Element2 );
								}//end for
								vars_o_Section.ElementList.Sort( );
							}
						}//end for
					}//end foreach
				}//end while

				// Remove deleted rows from Section.RowList.
				vars_i_Loop = true;
				int vars_t_y = 0;
				int vars_u_i = 0;
				int vars_v_i = 0;
				SectionRow vars_w_Row;

				vars_v_i = Section0.RowList.Count;
				while( vars_i_Loop )
				{
					if( vars_u_i >= vars_v_i || vars_t_y >= Section0.RowList.Count )
						break;
					vars_w_Row = ( SectionRow )Section0.RowList[ vars_t_y ];
					if( vars_w_Row.Status == SectionRow.Row_Status.Deleted )
						Section0.RowList.RemoveAt( vars_t_y );
					else  vars_t_y++;
					vars_u_i++;
				}//end while
				SetRowBoundaries( Section0 );
				Section0.RowList.Sort( );
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.MergeSmallRowsError + ex.Message );
			}//end catch

			return true;
		}//end MergeSmallRows


		/// <summary>
		/// 
		/// </summary>
		/// <param name="Section0"></param>
		/// <returns></returns>
		private bool SetRowBoundaries( Section Section0 )
		{
			// For each row: sets the union box and size, sorts the elements by X0, marks stacked
			// elements and measures the gaps between neighbours. SetPosition must come before
			// SetPrefix, which reads the Position and PositionX0/PositionX1 values SetPosition
			// writes.
			bool vars_i_First = true;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;

			// Returns true at once when the page has no sections.
			if( SectionList.Count == 0 ) { return true; }

			try
			{
				foreach( SectionRow vars_m_SectionRow in Section0.RowList )
				{
					vars_i_First = true;
					foreach( Element vars_m_Element in vars_m_SectionRow.ElementList )
					{
						if( vars_i_First == true )
						{
							x0 = vars_m_Element.X0;
							y0 = vars_m_Element.Y0;
							x1 = vars_m_Element.X1;
							y1 = vars_m_Element.Y1;
							vars_i_First = false;
						}
						else
						{
							if( vars_m_Element.X0 < x0 ) { x0 = vars_m_Element.X0; }
							if( vars_m_Element.Y0 < y0 ) { y0 = vars_m_Element.Y0; }
							if( vars_m_Element.X1 > x1 ) { x1 = vars_m_Element.X1; }
							if( vars_m_Element.Y1 > y1 ) { y1 = vars_m_Element.Y1; }
						}
					}//end foreach
					vars_m_SectionRow.X0 = x0;
					vars_m_SectionRow.Y0 = y0;
					vars_m_SectionRow.X1 = x1;
					vars_m_SectionRow.Y1 = y1;
					vars_m_SectionRow.SetSize( );
	
					// SetPrefix measures each element's gap from the one before it in list order,
					// so the X0 order must be in place first.
					vars_m_SectionRow.ElementList.Sort( new ElementSort( ( int )ElementSort.SortOrder.X0 ) );
					
					vars_m_SectionRow.SetPosition( );
					vars_m_SectionRow.SetPrefix( );
				}//end foreach
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.RowBoundariesError + ex.Message );
			}//end catch

			return true;
		}//end SetRowBoundaries


		/// <summary>
		/// Resets the values for Row numbers.
		/// </summary>
		private bool RenumberRows( Section Section0 )
		{
			// Numbers rows 0, 1, 2 … in SectionRow.CompareTo order, top to bottom and then left to
			// right; the closing sort by RowNumber keeps that order. Returns false for a section
			// with no rows.
			int vars_g_Loc = 0;
			if( Section0.RowList.Count == 0 ) { return false; }
			Section0.RowList.Sort( );
			foreach( SectionRow vars_m_SectionRow in Section0.RowList )
			{
				vars_m_SectionRow.RowNumber = vars_g_Loc;
				vars_g_Loc++;
			}//end foreach
			Section0.RowList.Sort( new SectionRowSort( ( int )SectionRowSort.SortOrder.RowNumber ) );
			return true;
		}//end RenumberRows


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBitmap"></param>
		/// <returns></returns>
		public Bitmap RowBitmap( Bitmap pBitmap )
		{
			// Draws each section's box in pink and each of its rows with the SetSquare overload
			// that takes no colour, giving a view of row detection.
			bmp.THICKNESS = 1;
			Bitmap vars_b_OutBitmap = pBitmap;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;
			foreach( Section vars_s_Section in this.SectionList )
			{
				x0 = vars_s_Section.X0;
				y0 = vars_s_Section.Y0;
				x1 = vars_s_Section.X1;
				y1 = vars_s_Section.Y1;
				bmp.SetSquare( ref vars_b_OutBitmap, x0, y0, x1, y1, Color.Pink );
				foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
				{
					x0 = vars_m_SectionRow.X0;
					y0 = vars_m_SectionRow.Y0;
					x1 = vars_m_SectionRow.X1;
					y1 = vars_m_SectionRow.Y1;
					bmp.SetSquare( ref vars_b_OutBitmap, x0, y0, x1, y1 );
				}
			}
			return vars_b_OutBitmap;
		}//end RowBitmap


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pSectionRow"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsNestedRow( Section pBase, SectionRow pSectionRow, SectionRow pTarget )
		{
			Element vars_a_Element;
			int vars_a_Row = -1;

			// The target must fit wholly inside pSectionRow's box as of the last SetRowBoundaries
			// call.
			if( pTarget.X0 >= pSectionRow.X0 && pTarget.X1 <= pSectionRow.X1 &&
				pTarget.Y0 >= pSectionRow.Y0 && pTarget.Y1 <= pSectionRow.Y1 )
			{
				// Only the target's first element is checked: pSectionRow wins only if, among rows
				// other than the target that fully contain that element, it has the smallest
				// margin. With no such row the result is -1, which matches no renumbered row.
				if( pTarget.ElementList.Count == 1 || pTarget.ElementList.Count == 2 )
				{
					vars_a_Element = ( Element )pTarget.ElementList[ 0 ];
					/// Get closest row.
					vars_a_Row = GetClosestEnclosingRow( pBase, pTarget, vars_a_Element );
					if( vars_a_Row == pSectionRow.RowNumber )
						return true;
				}
			}
			return false;
		}//end IsNestedRow


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pSectionRow"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsOverlappingRow( Section pBase, SectionRow pSectionRow, SectionRow pTarget )
		{
			Element vars_a_Element;
			int vars_a_Row = -1;

			// Same scheme as IsNestedRow, but the target's box only has to intersect
			// pSectionRow's, and the closest row is chosen among rows that intersect the target's
			// first element.
			if( pTarget.X0 <= pSectionRow.X1 && pTarget.X1 >= pSectionRow.X0 &&
				pTarget.Y0 <= pSectionRow.Y1 && pTarget.Y1 >= pSectionRow.Y0 )
			{
				if( pTarget.ElementList.Count == 1 || pTarget.ElementList.Count == 2 )
				{
					vars_a_Element = ( Element )pTarget.ElementList[ 0 ];
					/// Get closest row.
					vars_a_Row = GetClosestOverlappingRow( pBase, pTarget, vars_a_Element );
					if( vars_a_Row == pSectionRow.RowNumber )
						return true;
				}
			}
			return false;
		}//end IsOverlappingRow


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pSectionRow"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsRowJustAbove( Section pBase, SectionRow pSectionRow, SectionRow pTarget )
		{
			// True for a target of one or two elements that lies within the base's horizontal span
			// and ends just above the base's top.
			if( pTarget.X0 >= pSectionRow.X0 && pTarget.X1 <= pSectionRow.X1 &&
				pTarget.Y1 < pSectionRow.Y0 )
			{
				if( pTarget.ElementList.Count == 1 || pTarget.ElementList.Count == 2 )
				{
					int vars_a_MaxHeight = GetMaximumHeight( pSectionRow, pTarget );
					// If GetMaximumHeight returns 20, 20 × 0.15 rounds to 3, so with the base's Y0
					// at 100 the target's Y1 must be 97, 98 or 99; the strict test above already
					// rules out 100.
					if( pTarget.Y1 >= pSectionRow.Y0 - Convert.ToInt32( vars_a_MaxHeight * 0.15f ) )
						return true;
				}
			}
			return false;
		}//end IsRowJustAbove


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool RowsMatch( SectionRow pBase, SectionRow pTarget )
		{
			return false;
		}//end RowsMatch


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pSectionRow"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsDetachedRow( Section pBase, SectionRow pSectionRow, SectionRow pTarget )
		{
			return false;
		}//end IsDetachedRow


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private bool IsPartiallyCovered( SectionRow pBase, SectionRow pTarget )
		{
			try
			{
				return false;
			}
			catch( Exception )
			{
				return false;
			}//end catch
		}//end IsPartiallyCovered


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <param name="pElement"></param>
		/// <returns></returns>
		private int GetClosestRowAbove( Section pBase, SectionRow pTarget, Element pElement )
		{
			int vars_a_MaxMarginAbove = -1;
			int vars_b_Margin = -1;
			int vars_a_ClosestRow = -1;

			foreach( SectionRow vars_m_SectionRow in pBase.RowList )
			{
				if( vars_m_SectionRow.RowNumber == pTarget.RowNumber )
					continue;
				if( pElement.X0 >= vars_m_SectionRow.X0 && pElement.X1 <= vars_m_SectionRow.X1 &&
					pElement.Y1 < vars_m_SectionRow.Y0 )
				{
					vars_b_Margin = GetMinimumMargin( vars_m_SectionRow, pElement );
					if( vars_b_Margin <= vars_a_MaxMarginAbove || vars_a_MaxMarginAbove < 0 )
					{
						vars_a_MaxMarginAbove = vars_b_Margin;
						pElement.AlternateRow = vars_m_SectionRow.RowNumber;
						pElement.AlternateMargin = vars_a_MaxMarginAbove;
						vars_a_ClosestRow = vars_m_SectionRow.RowNumber;
					}
				}
			}

			return vars_a_ClosestRow;
		}//end GetClosestRowAbove


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <param name="pElement"></param>
		/// <returns></returns>
		private int GetClosestOverlappingRow( Section pBase, SectionRow pTarget, Element pElement )
		{
			int vars_a_MaxMarginAbove = -1;
			int vars_b_Margin = -1;
			int vars_a_ClosestRow = -1;

			// Among rows other than the target whose boxes intersect the element, returns the
			// number of the one with the smallest margin, or -1 when none does.
			foreach( SectionRow vars_m_SectionRow in pBase.RowList )
			{
				if( vars_m_SectionRow.RowNumber == pTarget.RowNumber )
					continue;
				if( pElement.X0 <= vars_m_SectionRow.X1 && pElement.X1 >= vars_m_SectionRow.X0 &&
					pElement.Y0 <= vars_m_SectionRow.Y1 && pElement.Y1 >= vars_m_SectionRow.Y0 )
				{
					vars_b_Margin = GetMinimumMargin( vars_m_SectionRow, pElement );
					// A tie with the best margin so far goes to the later row in RowList, since
					// the test uses <=.
					if( vars_b_Margin <= vars_a_MaxMarginAbove || vars_a_MaxMarginAbove < 0 )
					{
						vars_a_MaxMarginAbove = vars_b_Margin;
						// Also records the best row so far and its margin on the element, so after
						// a call that finds a row, AlternateRow and AlternateMargin hold the
						// returned row and its margin.
						pElement.AlternateRow = vars_m_SectionRow.RowNumber;
						pElement.AlternateMargin = vars_a_MaxMarginAbove;
						vars_a_ClosestRow = vars_m_SectionRow.RowNumber;
					}
				}
			}

			return vars_a_ClosestRow;
		}//end GetClosestOverlappingRow



		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <param name="pElement"></param>
		/// <returns></returns>
		private int GetClosestEnclosingRow( Section pBase, SectionRow pTarget, Element pElement )
		{
			// Like GetClosestOverlappingRow, but a row qualifies only if its box fully contains
			// the element.
			int vars_a_MaxMarginAbove = -1;
			int vars_b_Margin = -1;
			int vars_a_ClosestRow = -1;

			foreach( SectionRow vars_m_SectionRow in pBase.RowList )
			{
				if( vars_m_SectionRow.RowNumber == pTarget.RowNumber )
					continue;

				if( pElement.X0 >= vars_m_SectionRow.X0 && pElement.X1 <= vars_m_SectionRow.X1 &&
					pElement.Y0 >= vars_m_SectionRow.Y0 && pElement.Y1 <= vars_m_SectionRow.Y1 )
				{
					vars_b_Margin = GetMinimumMargin( vars_m_SectionRow, pElement );
					if( vars_b_Margin <= vars_a_MaxMarginAbove || vars_a_MaxMarginAbove < 0 )
					{
						vars_a_MaxMarginAbove = vars_b_Margin;
						pElement.AlternateRow = vars_m_SectionRow.RowNumber;
						pElement.AlternateMargin = vars_b_Margin;
						vars_a_ClosestRow = vars_m_SectionRow.RowNumber;
					}
				}
			}

			return vars_a_ClosestRow;
		}//end GetClosestEnclosingRow


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private int GetMinimumMargin( SectionRow pBase, Element pTarget )
		{
			// For each element of the row, takes the smallest of four edge distances to the target
			// (left to left, right to right, top to top, bottom to bottom), then the smallest of
			// those over the row. Row element (10,5)–(20,25) against target (12,30)–(18,34) gives
			// 2, 2, 25 and 9, so 2. An empty row returns -1.
			Element vars_a_TargetElement = pTarget;
			int vars_a_MarginA = -1;
			int vars_b_MarginB = -1;
			int vars_c_MarginC = -1;
			int vars_d_MarginD = -1;
			int vars_e_MarginE = -1;
			int vars_f_MarginF = -1;
			int vars_g_MarginG = -1;
			int vars_h_MarginH = -1;

			foreach( Element vars_b_Element in pBase.ElementList )
			{
				if( vars_b_Element.X0 >= vars_a_TargetElement.X0 )
					vars_a_MarginA = vars_b_Element.X0 - vars_a_TargetElement.X0;
				else
					vars_a_MarginA = vars_a_TargetElement.X0 - vars_b_Element.X0;

				if( vars_b_Element.X1 >= vars_a_TargetElement.X1 )
					vars_c_MarginC = vars_b_Element.X1 - vars_a_TargetElement.X1;
				else
					vars_c_MarginC = vars_a_TargetElement.X1 - vars_b_Element.X1;

				if( vars_b_Element.Y0 >= vars_a_TargetElement.Y0 )
					vars_b_MarginB = vars_b_Element.Y0 - vars_a_TargetElement.Y0;
				else
					vars_b_MarginB = vars_a_TargetElement.Y0 - vars_b_Element.Y0;

				if( vars_b_Element.Y1 >= vars_a_TargetElement.Y1 )
					vars_d_MarginD = vars_b_Element.Y1 - vars_a_TargetElement.Y1;
				else
					vars_d_MarginD = vars_a_TargetElement.Y1 - vars_b_Element.Y1;

				if( vars_a_MarginA < vars_c_MarginC )
					vars_e_MarginE = vars_a_MarginA;
				else
					vars_e_MarginE = vars_c_MarginC;

				if( vars_b_MarginB < vars_d_MarginD )
					vars_f_MarginF = vars_b_MarginB;
				else
					vars_f_MarginF = vars_d_MarginD;

				if( vars_e_MarginE < vars_f_MarginF )
					vars_g_MarginG = vars_e_MarginE;
				else
					vars_g_MarginG = vars_f_MarginF;

				// The first element's distance replaces the -1 start value; later ones replace the
				// minimum only if no larger.
				if( vars_g_MarginG <= vars_h_MarginH || vars_h_MarginH < 0 )
					vars_h_MarginH = vars_g_MarginG;
			}// end foreach
			return vars_h_MarginH;
		}//end GetMinimumMargin


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private int GetMaximumHeight( SectionRow pBase, SectionRow pTarget )
		{
			int vars_a_BaseHeight = -1;
			int vars_b_TargetHeight = -1;

			foreach( Element vars_b_Element in pBase.ElementList )
			{
				if( vars_b_Element.Height > vars_a_BaseHeight )
					vars_a_BaseHeight = vars_b_Element.Height;
			}
			foreach( Element vars_b_Element in pTarget.ElementList )
			{
				if( vars_b_Element.Height > vars_b_TargetHeight )
					vars_b_TargetHeight = vars_b_Element.Height;
			}

			return vars_a_BaseHeight;
		}//end GetMaximumHeight


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBase"></param>
		/// <param name="pTarget"></param>
		/// <returns></returns>
		private int GetLargerAverageWidth( SectionRow pBase, SectionRow pTarget )
		{
			int vars_a_Average = 0;
			int vars_b_Total = 0;
			int vars_c_BaseAverage = 0;
			int vars_d_TargetAverage = 0;
			int vars_e_Large = 0;

			foreach( Element vars_b_Element in pBase.ElementList )
			{
				vars_a_Average = vars_a_Average + vars_b_Element.Width;
				vars_b_Total = vars_b_Total + 1;
			}
			vars_c_BaseAverage = Convert.ToInt32( vars_a_Average / vars_b_Total );
			vars_a_Average = 0;
			vars_b_Total = 0;

			foreach( Element vars_b_Element in pTarget.ElementList )
			{
				vars_a_Average = vars_a_Average + vars_b_Element.Width;
				vars_b_Total = vars_b_Total + 1;
			}
			vars_d_TargetAverage = Convert.ToInt32( vars_a_Average / vars_b_Total );

			if( vars_c_BaseAverage >= vars_d_TargetAverage )
				vars_e_Large = vars_c_BaseAverage;
			else
				vars_e_Large = vars_d_TargetAverage;

			return vars_e_Large;
		}//end GetLargerAverageWidth


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool ValidateText( )
		{
			// Counts recognised characters, leaving out ignored elements and special characters,
			// as short when under 12 pixels tall and tall otherwise.
			int vars_a_Above = 0;
			int vars_a_Below = 0;
			int vars_b_LargerHeight = 12;

			try
			{
				foreach( Section vars_s_Section in this.SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
						{
							foreach( ElementX vars_q_Element in vars_w_Word.ElementList )
							{
								if( vars_q_Element.Ignore == false &&
									vars_q_Element.NetworkType != CaseType.SpecialCharacters )
								{
									if( vars_q_Element.Height < vars_b_LargerHeight )
										vars_a_Below++;
									else
										vars_a_Above++;
								}
							}
						}//end foreach Words
					}
				}// end foreach Section
				// True only when tall characters strictly outnumber short ones; a tie, no counted
				// characters or any exception gives false.
				if( vars_a_Above > vars_a_Below ) {  return true;  }

				return false;
			}
			catch( Exception )
			{
				return false;
			}//end catch
		}//end ValidateText

		/// <summary>
		/// Find words in a Row.
		/// </summary>
		/// <returns></returns>
		public bool CalculateWords( )
		{
			// Splits each row into words: sorts the row's elements by X0, refreshes stacking and
			// gaps, builds a histogram of the gaps, turns it into the row's HalfSpace, and starts
			// a new word at each gap wider than that. Words hold ElementX copies, so later changes
			// to a word's element fields do not reach the row's Element objects. Needs
			// CalculateRows first; failures become OCR_Exception.
			Word vars_w_Word;
			ElementX vars_q_Element;
			ArrayList vars_g_List = new ArrayList( );
			// Histogram indexed by gap width in pixels, 0 to 99; SetPrefix caps gaps at 99, so
			// every stored gap fits.
			int[] vars_s_Spaces = new int[ 100 ];

			int vars_a_WordLoc = 0;

			try
			{
				WriteStatus( Strings.WordsStart );
				vars_g_List.Clear( );

				foreach( Section vars_s_Section in SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						vars_m_SectionRow.ElementList.Sort( new ElementSort( ( int )ElementSort.SortOrder.X0 ) );

						/// Calculates the starting position for the first element
						/// in the row.
						vars_m_SectionRow.SetPosition( );
						vars_m_SectionRow.SetPrefix( );

						// Clears the histogram for each row so every row gets its own threshold.
						ProcessSpaces( Strings.ResetSpaces, ref vars_s_Spaces );

						foreach( Element vars_m_Element in vars_m_SectionRow.ElementList )
						{
							// Gaps of zero or less, which arise between parts that overlap or
							// stack, stay out of the histogram; the cap value 99 is counted.
							if( vars_m_Element.PrefixSpace <= 0 || vars_m_Element.PrefixSpace >= 100 )
								continue;
							// Position 2 marks the lower part of a stacked pair, whose gap is
							// measured from the shared stack span, so only unstacked elements and
							// upper parts are counted.
							if( vars_m_Element.Position > 1 )
								continue;
							vars_s_Spaces[ vars_m_Element.PrefixSpace ] = vars_s_Spaces[ vars_m_Element.PrefixSpace ] + 1;
						}
						// ProcessSpaces turns the histogram into the widest gap still kept inside
						// a word; 99 means the row is not split.
						vars_m_SectionRow.HalfSpace = ProcessSpaces( "GET", ref vars_s_Spaces );

						// The numbers passed to Word are provisional; RenumberWords renumbers each
						// row's words by position after the split.
						vars_w_Word = new Word( vars_a_WordLoc );

						foreach( Element vars_m_Element in vars_m_SectionRow.ElementList )
						{
							// A gap wider than HalfSpace closes the current word before this
							// element is added, so the element opens the new word.
							if( vars_m_Element.PrefixSpace > vars_m_SectionRow.HalfSpace )
							{
								vars_m_SectionRow.WordList.Add( vars_w_Word );
								vars_w_Word = new Word( vars_a_WordLoc++ );
							}

							// Words receive ElementX copies; the row keeps its original Element
							// objects.
							vars_q_Element = ToElementX( vars_m_Element );
							vars_w_Word.ElementList.Add( vars_q_Element );
						}//end foreach
						
						// Adds the last word, which the loop leaves open.
						if( !vars_m_SectionRow.WordList.Contains( vars_w_Word ) )
							vars_m_SectionRow.WordList.Add( vars_w_Word );
						
						// Boundaries come first because RenumberWords sorts by word boxes and
						// SetWordMargins reads word heights.
						SetWordBoundaries( vars_m_SectionRow.WordList );
						RenumberWords( vars_m_SectionRow.WordList );
						SetWordMargins( vars_m_SectionRow.WordList );

					}//end foreach
				}//end foreach
				WriteStatus( Strings.WordsEnd );
				return true;
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.WordsError + ex.Message );
			}//end catch
		}//end CalculateWords


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pElement"></param>
		/// <returns></returns>
		private ElementX ToElementX( Element pElement )
		{
			// Copies the geometry, numbering, pixel counts, spacing and status fields into a new
			// ElementX. Fields not listed, such as MergeList, Ignore, the Alternate values and
			// every recognition field of ElementX, start at their defaults in the copy.
			ElementX vars_q_Element = new ElementX( );

			vars_q_Element.ID = pElement.ID;
			vars_q_Element.HashTableIndex = pElement.HashTableIndex;
			vars_q_Element.Starting_X = pElement.Starting_X;
			vars_q_Element.Starting_Y = pElement.Starting_Y;
			vars_q_Element.X0 = pElement.X0;
			vars_q_Element.Y0 = pElement.Y0;
			vars_q_Element.X1 = pElement.X1;
			vars_q_Element.Y1 = pElement.Y1;
			vars_q_Element.Height = pElement.Height;
			vars_q_Element.Width = pElement.Width;
			vars_q_Element.SectionNumber = pElement.SectionNumber;
			vars_q_Element.RowNumber = pElement.RowNumber;
			vars_q_Element.ColumnNumber = pElement.ColumnNumber;
			vars_q_Element.Dot = pElement.Dot;
			vars_q_Element.Block = pElement.Block;
			vars_q_Element.Line = pElement.Line;
			vars_q_Element.InnerSpaceHorizontalCount = pElement.InnerSpaceHorizontalCount;
			vars_q_Element.InnerSpaceVerticalCount = pElement.InnerSpaceVerticalCount;
			vars_q_Element.BlackCount = pElement.BlackCount;
			vars_q_Element.BlackCountSample = pElement.BlackCountSample;
			vars_q_Element.PrefixSpace = pElement.PrefixSpace;
			vars_q_Element.Position = pElement.Position;
			vars_q_Element.PositionX0 = pElement.PositionX0;
			vars_q_Element.PositionX1 = pElement.PositionX1;
			vars_q_Element.MergeStatus = pElement.MergeStatus;
			vars_q_Element.Status = pElement.Status;
			vars_q_Element.Processing = pElement.Processing;

			return vars_q_Element;
		}//end ToElementX


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pWordList"></param>
		/// <returns></returns>
		private bool SetWordBoundaries( ArrayList pWordList )
		{
			// Gives each word the union box of its elements and sorts its elements by
			// Element.CompareTo, which orders by Y0 first and by X0 only between equal tops. An
			// empty list returns true without work.
			bool vars_i_First = true;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;
			if( pWordList.Count == 0 ) { return true; }

			try
			{
				foreach( Word vars_w_Word in pWordList )
				{
					vars_i_First = true;
					foreach( Element vars_q_Element in vars_w_Word.ElementList )
					{
						if( vars_i_First == true )
						{
							x0 = vars_q_Element.X0;
							y0 = vars_q_Element.Y0;
							x1 = vars_q_Element.X1;
							y1 = vars_q_Element.Y1;
							vars_i_First = false;
						}
						else
						{
							if( vars_q_Element.X0 < x0 ) { x0 = vars_q_Element.X0; }
							if( vars_q_Element.Y0 < y0 ) { y0 = vars_q_Element.Y0; }
							if( vars_q_Element.X1 > x1 ) { x1 = vars_q_Element.X1; }
							if( vars_q_Element.Y1 > y1 ) { y1 = vars_q_Element.Y1; }
						}
					}//end foreach

					vars_w_Word.X0 = x0;
					vars_w_Word.Y0 = y0;
					vars_w_Word.X1 = x1;
					vars_w_Word.Y1 = y1;
					vars_w_Word.SetSize( );

					vars_w_Word.ElementList.Sort( );
				}//end foreach
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.WordBoundariesError + ex.Message );
			}//end catch

			return true;
		}//end SetWordBoundaries


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pWordList"></param>
		/// <returns></returns>
		private bool RenumberWords( ArrayList pWordList )
		{
			// Numbers words in Word.CompareTo order, X0 first and Y0 second, so numbers run left
			// to right along the row. Returns false for an empty list.
			int vars_g_Loc = 0;
			if( pWordList.Count == 0 ) { return false; }

			pWordList.Sort( );
			foreach( Word vars_w_Word in pWordList )
			{
				vars_w_Word.WordNumber = vars_g_Loc;
				vars_g_Loc++;
			}//end foreach
			pWordList.Sort( new WordSort( ( int )WordSort.SortOrder.WordNumber ) );
			return true;
		}//end RenumberWords

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pWordList"></param>
		/// <returns></returns>
		private bool SetWordMargins( ArrayList pWordList )
		{
			if( pWordList.Count == 0 ) { return false; }
			foreach( Word vars_w_Word in pWordList )
			{
				// Margin is 14 percent of the word height rounded half away from zero: a word with
				// Y0 = 100 and Y1 = 129 is 30 tall, 4.2 rounds to 4, so TopMargin is 104 and
				// BottomMargin 125.
				vars_w_Word.Margin = Convert.ToInt32( RoundDecimal(vars_w_Word.Height * MarginRatio ) );
				vars_w_Word.TopMargin = vars_w_Word.Y0 + vars_w_Word.Margin;
				vars_w_Word.BottomMargin = vars_w_Word.Y1 - vars_w_Word.Margin;
				// Marks which elements lie above, below or across the word's halfway line.
				vars_w_Word.SetZones_HalfHeight( );
			}//end foreach
			return true;
		}//end SetWordMargins


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBitmap"></param>
		/// <returns></returns>
		public Bitmap WordBitmap( Bitmap pBitmap )
		{
			// Draws every word's box, with the same by-ref bitmap handling as SectionBitmap.
			bmp.THICKNESS = 1;
			Bitmap vars_b_OutBitmap = pBitmap;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;
			foreach( Section vars_s_Section in this.SectionList )
			{
				foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
				{
					foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
					{
						x0 = vars_w_Word.X0;
						y0 = vars_w_Word.Y0;
						x1 = vars_w_Word.X1;
						y1 = vars_w_Word.Y1;
						bmp.SetSquare( ref vars_b_OutBitmap, x0, y0, x1, y1 );
					}
				}
			}
			return vars_b_OutBitmap;
		}//end WordBitmap


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool CalculateColumns( )
		{
			// Order matters: CreateAllColumns finds which elements of a word belong together,
			// MergeColumns replaces the word's elements with merged results, RemoveInvalidColumns
			// flags elements of the wrong size and sets zones, NormalizeColumns drops the flagged
			// ones, and CalculateCounts counts what is left. Needs CalculateWords first, which
			// also sets the word margins used for zones.
			WriteStatus( Strings.ColumnsStart );

			CreateAllColumns( );
			MergeColumns( );
			RemoveInvalidColumns( );
			NormalizeColumns( );
			CalculateCounts( );

			WriteStatus( Strings.ColumnsEnd );

			return true;
		}//end CalculateColumns


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private void CreateAllColumns( )
		{
			// For each element of each word, builds a MergeElement listing the other elements of
			// the same word that should join it: any element sharing some of its columns that lies
			// wholly above or below it, or that overlaps it vertically with a shared width of at
			// least half of each element's width.
			bool vars_b_Found = false;

			try
			{
				foreach( Section vars_s_Section in SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
						{
							foreach( ElementX vars_q_Element in vars_w_Word.ElementList )
							{
								MergeElement vars_m_MergeElement = new MergeElement( vars_q_Element );

								foreach( ElementX vars_r_Element2 in vars_w_Word.ElementList )
								{
									if( vars_q_Element.ID == vars_r_Element2.ID )
										continue;

									vars_b_Found = false;
									// Horizontal spans must intersect, edges included, before
									// either rule is tried.
									if( vars_r_Element2.X1 >= vars_q_Element.X0 && vars_r_Element2.X0 <= vars_q_Element.X1 )
									{
										// Vertically separate elements in shared columns always
										// join, which covers stacked parts.
										if( vars_q_Element.Y1 < vars_r_Element2.Y0 ||
											vars_r_Element2.Y1 < vars_q_Element.Y0 )
										{
											vars_m_MergeElement.ElementList.Add( vars_r_Element2 );
											vars_b_Found = true;
										}
										if( vars_b_Found == false &&
											vars_r_Element2.Y1 >= vars_q_Element.Y0 && vars_r_Element2.Y0 <= vars_q_Element.Y1 )
										{
											// Passes unless this element vertically encloses the
											// other: when q starts above r and ends at or below
											// r's bottom, the overlap rule is not applied.
											if( vars_q_Element.Y0 >= vars_r_Element2.Y0 ||
												vars_q_Element.Y1 < vars_r_Element2.Y1 )
											{
												int vars_a_Left = vars_q_Element.X0;
												int vars_b_Right = vars_q_Element.X1;
												if( vars_r_Element2.X0 > vars_q_Element.X0 )
													vars_a_Left = vars_r_Element2.X0;
												if( vars_r_Element2.X1 < vars_q_Element.X1 )
													vars_b_Right = vars_r_Element2.X1;

												int vars_c_Overlap = 0;
												// Shared width counted without the +1. Spans 10–20
												// and 14–24 share 20 − 14 = 6 and both widths are
												// 11, so 6 ≥ 5.5 joins them; spans 10–20 and 16–26
												// share only 4 and stay apart.
												vars_c_Overlap = vars_b_Right - vars_a_Left;
												if(vars_c_Overlap >= 0.5m * vars_q_Element.Width &&
													vars_c_Overlap >= 0.5m * vars_r_Element2.Width )
												{
													vars_m_MergeElement.ElementList.Add( vars_r_Element2 );
													vars_b_Found = true;
												}
											}
										}
									}
								}//end foreach
								
								// Every element gets a MergeElement, even with no partners, so
								// MergeColumns can carry unmatched elements through.
								vars_w_Word.MergedList.Add( vars_m_MergeElement );
							}//end foreach
						}
					}
				}
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.CreateColumnsError + ex.Message );
			}//end catch
		}//end CreateAllColumns


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private void MergeColumns( )
		{
			// Works per word in three stages: drops groups covered by another group, builds a
			// merged ElementX for each surviving group, then replaces the word's elements with
			// those results and renumbers the columns. Failures become OCR_Exception.
			try
			{
				foreach( Section vars_s_Section in this.SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
						{
							foreach( MergeElement vars_m_MergeElement in vars_w_Word.MergedList )
							{
								if( vars_m_MergeElement.ElementList.Count <= 0 ||
									vars_m_MergeElement.Status == Element_Status.Deleted )
									continue;
								foreach( MergeElement vars_m_MergeElement2 in vars_w_Word.MergedList )
								{
									if( vars_m_MergeElement.ID == vars_m_MergeElement2.ID )
										continue;
									if( vars_m_MergeElement.Status == Element_Status.Deleted ||
										vars_m_MergeElement2.Status == Element_Status.Deleted )
										continue;

									foreach( ElementX vars_s_Element in vars_m_MergeElement2.ElementList )
									{

										// Group B is deleted when it lists an element whose ID
										// equals group A's ID and has no more members than A: if A
										// has ID 7 and two members, a B holding element 7 with one
										// or two members is deleted, while a B with three
										// survives.
										if( vars_s_Element.ID == vars_m_MergeElement.ID && vars_m_MergeElement2.ElementList.Count <= vars_m_MergeElement.ElementList.Count )
										{
											vars_m_MergeElement2.Status = Element_Status.Deleted;
										}
									}
								}
							}
							foreach( MergeElement vars_m_MergeElement in vars_w_Word.MergedList )
							{
								if( vars_m_MergeElement.Status == Element_Status.Deleted )
									continue;
								if( vars_m_MergeElement.ElementList.Count > 0 )
								{
									// A surviving group with members starts from a copy of its own
									// element, so the group's Element is left untouched;
									// MergeElements then widens the copy and combines pixel
									// matrices member by member.
									vars_m_MergeElement.MergedElement = ToElementX( vars_m_MergeElement.Element );
									foreach( ElementX vars_q_Element in vars_m_MergeElement.ElementList )
									{
										MergeElements( vars_m_MergeElement.MergedElement, vars_q_Element );
										vars_m_MergeElement.MergedElement.MergeList.Add( vars_q_Element );
									}
									// MergeList ends with every member followed by the group's own
									// element; the vertical overlap check below reads it.
									vars_m_MergeElement.MergedElement.MergeList.Add( vars_m_MergeElement.Element );
									vars_m_MergeElement.MergedElement.MergeStatus = Element_Merge_Status.Merged;
								}
								else
									vars_m_MergeElement.MergedElement = vars_m_MergeElement.Element;
							}
							// The word's elements are replaced by the MergedElement of every group
							// not deleted.
							vars_w_Word.ElementList.Clear( );
							foreach( MergeElement vars_m_MergeElement in vars_w_Word.MergedList )
							{
								if( vars_m_MergeElement.Status != Element_Status.Deleted )
									vars_w_Word.ElementList.Add( vars_m_MergeElement.MergedElement );
							}
							// Merging changes left edges, so ColumnNumber is reassigned by X0.
							RenumberColumns( vars_w_Word.ElementList );
							foreach( ElementX vars_q_Element in vars_w_Word.ElementList )
							{
								if( vars_q_Element.MergeStatus == Element_Merge_Status.Merged )
								{
									foreach( ElementX vars_q_Element2 in vars_q_Element.MergeList )
									{
										foreach( ElementX vars_q_Element3 in vars_q_Element.MergeList )
										{
											if( vars_q_Element2 != vars_q_Element3 )
											{
												// If any two parts of a merged element overlap
												// vertically, its MergeStatus returns to Normal;
												// only merges whose parts are all vertically apart
												// stay Merged. The combined box and matrix remain
												// either way.
												if( vars_q_Element2.Y1 > vars_q_Element3.Y0 && vars_q_Element2.Y0 < vars_q_Element3.Y1 )
												{
													vars_q_Element.MergeStatus = Element_Merge_Status.Normal;
												}
											}
										}
									}

								}
							}
						}//end foreach
					}
				}
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.MergeColumnsError + ex.Message );
			}//end catch
		}//end MergeColumns


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private void RemoveInvalidColumns( )
		{
			try
			{
				foreach( Section vars_s_Section in this.SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
						{
							foreach( ElementX vars_q_Element in vars_w_Word.ElementList )
							{
								// An element whose height or width falls outside the page's bounds
								// is flagged Deleted and gets no zone flags; NormalizeColumns
								// removes it.
								if( vars_q_Element.Height > MaximumHeight ||
									vars_q_Element.Width > MaximumWidth ||
									vars_q_Element.Height < MinimumHeight ||
									vars_q_Element.Width < MinimumWidth )
								{
									vars_q_Element.Status = Element_Status.Deleted;
									continue;
								}

								// Zone flags compare the element with the word's margins: with
								// TopMargin 104 and BottomMargin 125, an element spanning rows 101
								// to 120 gets ZoneA but not ZoneC. This method only sets the
								// flags, it does not clear them.
								if( vars_q_Element.Y0 <= vars_w_Word.TopMargin )
									vars_q_Element.ZoneA = true;
								if( vars_q_Element.Y1 >= vars_w_Word.BottomMargin )
									vars_q_Element.ZoneC = true;
							}
						}
					}
				}
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.RemoveColumnsError + ex.Message );
			}//end catch
		}//end RemoveInvalidColumns


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private void NormalizeColumns( )
		{
			try
			{
				foreach( Section vars_s_Section in this.SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
						{
							int vars_a_Count = vars_w_Word.ElementList.Count;
							// Walks backwards so RemoveAt never shifts an element still to be
							// visited.
							for( int n = vars_a_Count - 1; n >= 0; n-- )
							{
								ElementX vars_q_Element = ( ElementX )vars_w_Word.ElementList[ n ];
								if( vars_q_Element.Status == Element_Status.Deleted )
									vars_w_Word.ElementList.RemoveAt( n );
							}
						}
					}
				}
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.NormalizeColumnsError + ex.Message );
			}//end catch
		}//end NormalizeColumns


		/// <summary>
		/// Resets the values for Elements numbers.
		/// </summary>
		/// <param name="pElements"></param>
		/// <returns></returns>
		private bool RenumberColumns( ArrayList pElements )
		{
			int x = 0;
			if( pElements.Count == 0 ) { return false; }
			try
			{
				// Assigns ColumnNumber 0, 1, 2 … by left edge, then sorts by ColumnNumber, which
				// keeps that same order. An empty list returns false, and any exception also
				// returns false instead of being thrown.
				pElements.Sort( new ElementSort( ( int )ElementSort.SortOrder.X0 ) );
				foreach( Element vars_m_Element in pElements )
				{
					vars_m_Element.ColumnNumber = x;
					x++;
				}//end foreach
				pElements.Sort( new ElementSort( ( int )ElementSort.SortOrder.ColumnNumber ) );
				return true;
			}
			catch( Exception ex )
			{
				string vars_s_Status = ex.Message;
				return false;
			}//end catch

		}//end RenumberColumns


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pBitmap"></param>
		/// <returns></returns>
		public Bitmap ColumnBitmap( Bitmap pBitmap )
		{
			// Draws word boxes in pink and their elements' boxes over them with the SetSquare
			// overload that takes no colour.
			bmp.THICKNESS = 1;
			Bitmap vars_b_OutBitmap = pBitmap;
			int x0 = 0;
			int y0 = 0;
			int x1 = 0;
			int y1 = 0;
			foreach( Section vars_s_Section in this.SectionList )
			{
				foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
				{
					foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
					{
						x0 = vars_w_Word.X0;
						y0 = vars_w_Word.Y0;
						x1 = vars_w_Word.X1;
						y1 = vars_w_Word.Y1;
						bmp.SetSquare( ref vars_b_OutBitmap, x0, y0, x1, y1 , Color.Pink );
						foreach( Element vars_m_Element in vars_w_Word.ElementList )
						{
							x0 = vars_m_Element.X0;
							y0 = vars_m_Element.Y0;
							x1 = vars_m_Element.X1;
							y1 = vars_m_Element.Y1;
							bmp.SetSquare( ref vars_b_OutBitmap, x0, y0, x1, y1 );
						}
					}
				}
			}
			return vars_b_OutBitmap;
		}//end ColumnBitmap


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pCurrentElement"></param>
		/// <param name="pTargetElement"></param>
		/// <returns></returns>
		private void MergeElements( Element pCurrentElement, Element pTargetElement )
		{
			// Folds the target into the current element: the box becomes the union of both, a new
			// matrix of that size receives both original matrices, and Character.ProcessSample
			// produces the sampled form and its black count. The result is stored under a new
			// hashList key that the current element then points to; the target's own entry stays
			// in place.
			Character vars_c_Character = new Character( 0 , ThinCharacters );

			int vars_a_X0 = pCurrentElement.X0;
			int vars_b_Y0 = pCurrentElement.Y0;
			int vars_c_X1 = pCurrentElement.X1;
			int vars_d_Y1 = pCurrentElement.Y1;

			if( pTargetElement.X0 < vars_a_X0 )
				vars_a_X0 = pTargetElement.X0;
			if( pTargetElement.Y0 < vars_b_Y0 )
				vars_b_Y0 = pTargetElement.Y0;
			if( pTargetElement.X1 > vars_c_X1 )
				vars_c_X1 = pTargetElement.X1;
			if( pTargetElement.Y1 > vars_d_Y1 )
				vars_d_Y1 = pTargetElement.Y1;

			// Union (10,0)–(14,9) gives a 5 × 10 matrix, since both sizes count pixels
			// inclusively.
			Vector vars_bm_Matrix = new Vector( vars_c_X1 - vars_a_X0 + 1 , vars_d_Y1 - vars_b_Y0 + 1 );
			HashValue vars_h_HashValue = ( HashValue )hashList[ pCurrentElement.HashTableIndex ];
			HashValue vars_h_HashValue1 = ( HashValue )hashList[ pTargetElement.HashTableIndex ];
			Vector vars_v_BitMatrix1 = vars_h_HashValue.OriginalMatrix;
			Vector vars_v_BitMatrix2 = vars_h_HashValue1.OriginalMatrix;

			CopyMatrix( ref vars_bm_Matrix, vars_v_BitMatrix1, vars_a_X0, vars_c_X1, vars_b_Y0, vars_d_Y1, pCurrentElement.X0, pCurrentElement.X1, pCurrentElement.Y0, pCurrentElement.Y1 );
			CopyMatrix( ref vars_bm_Matrix, vars_v_BitMatrix2, vars_a_X0, vars_c_X1, vars_b_Y0, vars_d_Y1, pTargetElement.X0, pTargetElement.X1, pTargetElement.Y0, pTargetElement.Y1 );

			vars_c_Character.ProcessSample( vars_bm_Matrix );
			HashValue vars_h_HashValueNew = new HashValue( );
			vars_h_HashValueNew.OriginalMatrix = vars_bm_Matrix;
			vars_h_HashValueNew.SampleMatrix = vars_c_Character.SampleMatrix;
			// The new key is the current entry count, which is free only while the keys are
			// exactly 0 to Count − 1; if that key already exists, Hashtable.Add throws
			// ArgumentException and the calling method's catch turns it into an OCR_Exception.
			int vars_a_Key = hashList.Count;
			hashList.Add( vars_a_Key, vars_h_HashValueNew );

			pCurrentElement.HashTableIndex = vars_a_Key;

			pCurrentElement.BlackCountSample = vars_c_Character.BlackCount( vars_h_HashValueNew.SampleMatrix );
			// BlackCount adds the two raw counts, while BlackCountSample is recounted from the new
			// sampled matrix.
			pCurrentElement.BlackCount = pCurrentElement.BlackCount + pTargetElement.BlackCount;
			pCurrentElement.X0 = vars_a_X0;
			pCurrentElement.Y0 = vars_b_Y0;
			pCurrentElement.X1 = vars_c_X1;
			pCurrentElement.Y1 = vars_d_Y1;
			pCurrentElement.SetSize( );
		}//end MergeElements

		/// <summary>
		/// Copies the pixels of an element into the merged matrix.
		/// </summary>
		/// <param name="vars_bm_Matrix"></param>
		/// <param name="vars_v_BitMatrix"></param>
		/// <returns></returns>
		private void CopyMatrix( ref Vector vars_bm_Matrix, Vector vars_v_BitMatrix, int pLeftNew, int pRightNew , int pTopNew , int pBottomNew , int pLeft , int pRight , int pTop , int pBottom )
		{
			// Offsets place the source inside the merged matrix: with the union's left edge at 10
			// and top at 0, an element starting at (11,0) is copied with offset (1,0), so its
			// pixel (0,0) lands at (1,0). Only set pixels are written, so copying the second
			// element does not erase the first.
			int vars_a_x = Math.Abs( pLeftNew - pLeft );
			int vars_b_y = Math.Abs( pTopNew - pTop );

			int vars_c_Width = Math.Abs( pRight - pLeft + 1 );
			int vars_d_Height = Math.Abs( pBottom - pTop + 1 );

			for( int x = 0 ; x < vars_c_Width ; x++ )
			{
				for( int y = 0 ; y < vars_d_Height ; y++ )
				{
					if( vars_v_BitMatrix.GetIndexPixel( x , y ) == true )
						vars_bm_Matrix.SetIndexPixel( x + vars_a_x , y + vars_b_y , true );
				}
			}
		}//end CopyMatrix


		/// <summary>
		/// Process a rough algorithm to calculate the
		/// columns without using sections and rows.
		/// </summary>
		/// <returns></returns>
		public bool CalculateColumns_Obsolete( )
		{
			// Alternative column pass that merges stacked parts within each word by their Position
			// marks, first from the upper part's side and then from the lower part's, and then
			// sets the zone flags.
			WriteStatus( Strings.ObsoleteColumnsStart );
			CalculateColumnsTop( );
			CalculateColumnsBottom( );
			SetElementZones( );
			WriteStatus( Strings.ObsoleteColumnsEnd );
			return true;
		}//end CalculateColumns_Obsolete


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool CalculateColumnsTop( )
		{
			ElementX vars_q_Element;
			ElementX vars_q_Element2;

			try
			{
				foreach( Section vars_s_Section in this.SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
						{
							foreach( ElementX vars_q_Element1 in vars_w_Word.ElementList )
							{
								vars_q_Element = vars_q_Element1;
								// Only elements that SetPosition marked as the upper part of a
								// stack (Position 1, carried into the word by ToElementX) start a
								// merge here.
								if( vars_q_Element.Position != 1 )
									continue;
								foreach( ElementX vars_q_Element3 in vars_w_Word.ElementList )
								{
									vars_q_Element2 = vars_q_Element3;
									if( vars_q_Element2.Position != 2 )
										continue;

									if( vars_q_Element2.Status == Element_Status.Deleted )
										continue;

									// Skips a lower-marked candidate whose top is not below this
									// element's top.
									if( vars_q_Element2.Y0 <= vars_q_Element.Y0 &&
										vars_q_Element2.Y0 <= vars_q_Element.Y1 )
										continue;

									// This element's right or left edge must fall within the
									// candidate's span. Upper part 5–7 over lower part 4–6 matches
									// through the left edge 5; an upper part 2–9 over 4–6 does
									// not, since neither of its edges lies in 4–6.
									if( ( vars_q_Element.X1 >= vars_q_Element2.X0 && vars_q_Element.X1 <= vars_q_Element2.X1 ) ||
										( vars_q_Element.X0 >= vars_q_Element2.X0 && vars_q_Element.X0 <= vars_q_Element2.X1 ) )
									{
										MergeElements( vars_q_Element, vars_q_Element2 );
										vars_q_Element.MergeStatus = Element_Merge_Status.Merged;
										// The absorbed element is only flagged while the foreach
										// loops still enumerate ElementList; the loop below
										// removes flagged entries.
										vars_q_Element2.Status = Element_Status.Deleted;
									}
								}//end foreach elements
							}
							bool vars_i_Loop = true;
							int vars_t_y = 0;
							int vars_u_i = 0;
							int vars_v_i = 0;
							ElementX vars_w;
							// Compaction bounded by the starting count; the index advances only
							// past elements that are kept.
							vars_v_i = vars_w_Word.ElementList.Count;
							while( vars_i_Loop == true )
							{

								if( vars_u_i >= vars_v_i || vars_t_y >= vars_w_Word.ElementList.Count )
									break;
								vars_w = ( ElementX )vars_w_Word.ElementList[ vars_t_y ];
								if( vars_w.Status == Element_Status.Deleted )
									vars_w_Word.ElementList.RemoveAt( vars_t_y );
								else  vars_t_y++;
								vars_u_i++;
							}//end while
							// Merges widen boxes, so columns are renumbered by left edge.
							RenumberColumns( vars_w_Word.ElementList );
						}
					}
				}
				return true;
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.ColumnsTopError + ex.Message );
			}//end catch
		}//end CalculateColumnsTop


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool CalculateColumnsBottom( )
		{
			ElementX vars_q_Element;
			ElementX vars_q_Element2;

			try
			{
				foreach( Section vars_s_Section in this.SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
						{
							foreach( ElementX vars_q_Element1 in vars_w_Word.ElementList )
							{
								vars_q_Element = vars_q_Element1;
								// Mirror of CalculateColumnsTop: a lower-marked element absorbs an
								// upper-marked one, and the skip test below reduces to the
								// candidate's Y0 being at or below this element's Y0, so only a
								// candidate starting higher is merged.
								if( vars_q_Element.Position != 2 )
									continue;
								foreach( ElementX vars_q_Element3 in vars_w_Word.ElementList )
								{
									vars_q_Element2 = vars_q_Element3;
									if( vars_q_Element2.Position != 1 )
										continue;

									if( vars_q_Element2.Status == Element_Status.Deleted )
										continue;

									if( vars_q_Element2.Y0 >= vars_q_Element.Y0 &&
										vars_q_Element2.Y1 >= vars_q_Element.Y0 )
										continue;

									if( ( vars_q_Element.X1 >= vars_q_Element2.X0 && vars_q_Element.X1 <= vars_q_Element2.X1 ) ||
										( vars_q_Element.X0 >= vars_q_Element2.X0 && vars_q_Element.X0 <= vars_q_Element2.X1 ) )
									{
										MergeElements( vars_q_Element, vars_q_Element2 );
										vars_q_Element.MergeStatus = Element_Merge_Status.Merged;
										vars_q_Element2.Status = Element_Status.Deleted;
									}
								}//end foreach elements
							}
							bool vars_i_Loop = true;
							int vars_t_y = 0;
							int vars_u_i = 0;
							int vars_v_i = 0;
							ElementX vars_w;
							vars_v_i = vars_w_Word.ElementList.Count;
							while( vars_i_Loop == true )
							{

								if( vars_u_i >= vars_v_i || vars_t_y >= vars_w_Word.ElementList.Count )
									break;
								vars_w = ( ElementX )vars_w_Word.ElementList[ vars_t_y ];
								if( vars_w.Status == Element_Status.Deleted )
									vars_w_Word.ElementList.RemoveAt( vars_t_y );
								else  vars_t_y++;
								vars_u_i++;
							}//end while
							RenumberColumns( vars_w_Word.ElementList );
						}
					}
				}
				return true;
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.ColumnsBottomError + ex.Message );
			}//end catch
		}//end CalculateColumnsBottom


		/// <summary>
		/// 
		/// </summary>
		private void SetElementZones( )
		{
			try
			{
				foreach( Section vars_s_Section in this.SectionList )
				{
					foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
					{
						foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
						{
							foreach( ElementX vars_q_Element in vars_w_Word.ElementList )
							{
								// Same zone marking as in RemoveInvalidColumns, without the size
								// filter.
								if( vars_q_Element.Y0 <= vars_w_Word.TopMargin )
									vars_q_Element.ZoneA = true;
								if( vars_q_Element.Y1 >= vars_w_Word.BottomMargin )
									vars_q_Element.ZoneC = true;
							}
						}
					}
				}
			}
			catch( Exception ex )
			{
				throw new Errors.OCR_Exception( Strings.ZonesError + ex.Message );
			}//end catch
		}//end SetElementZones


		#region "Arrange Elements to Print."

		/// <summary>
		/// Set the page order according to the selection
		/// from Document or Web format type.
		/// </summary>
		public void SetPrint( FormatType pFormatType )
		{
			// ColumnFormat orders sections and then the rows inside each; RowFormat first pools
			// every row into one section. Any other format leaves the order as it is.
			if( pFormatType == FormatType.ColumnFormat )
			{
				SetColumnPrint( );
				CalcPositionForPrint( );
				return;
			}
			if( pFormatType == FormatType.RowFormat )
			{
				SetRowPrint( );
				CalcPositionForPrint( );
			}
		}//end SetPrint


		/// <summary>
		/// Moves all rows into one section ordered from top to bottom.
		/// </summary>
		private void SetRowPrint( )
		{
			// Starts the pooled list empty so a repeated call does not collect rows twice.
			pageRow.RowList.Clear( );

			int vars_a_Loop = 0;
			foreach( Section vars_s_Section in this.SectionList )
			{
				foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
				{
					// Clears PrintOrder and Status and renumbers rows 0, 1, 2 … across all
					// sections, so GetTopRow sees every row and GetLeftmostRow can tell rows apart
					// by RowNumber.
					vars_m_SectionRow.PrintOrder = -1;
					vars_m_SectionRow.Status = SectionRow.Row_Status.Normal;
					vars_m_SectionRow.RowNumber = vars_a_Loop;

					pageRow.RowList.Add( vars_m_SectionRow );

					vars_a_Loop++;
				}
			}

			this.SectionList.Clear( );
			{
				Section vars_s_Section2 = new Section( 0 );
				SectionList.Add( vars_s_Section2 );
				// The new section's RowList is the pageRow list object itself, so both share one
				// list, which is then sorted by top edge.
				vars_s_Section2.RowList = pageRow.RowList;
				pageRow.RowList.Sort( new SectionRowSort( ( int )SectionRowSort.SortOrder.Y0 ) );
			}
		}//end SetRowPrint


		/// <summary>
		/// Moves all rows into one section ordered by their position
		/// on the page.
		/// </summary>
		private void SetRowPrint2( )
		{
			SectionRow vars_m_SectionRow;
			int vars_g_Loop = 0;

			pageRow.RowList.Sort( new SectionRowSort( ( int )SectionRowSort.SortOrder.Y0 ) );

			foreach( SectionRow vars_m_Current in pageRow.RowList )
			{
				vars_m_SectionRow = vars_m_Current;
				foreach( SectionRow vars_m_SectionRow2 in pageRow.RowList )
				{
					if( vars_m_SectionRow.PrintOrder < 0 && vars_m_SectionRow2.PrintOrder < 0 &&
						vars_m_SectionRow != vars_m_SectionRow2 &&
						vars_m_SectionRow.Y1 >= vars_m_SectionRow2.Y0 &&
						vars_m_SectionRow.Y0 <= vars_m_SectionRow2.Y1 &&
						vars_m_SectionRow2.X0 < vars_m_SectionRow.X0 )
						vars_m_SectionRow = vars_m_SectionRow2;
				}
				if( vars_m_SectionRow == vars_m_Current )
				{
					foreach( SectionRow vars_m_SectionRow3 in pageRow.RowList )
					{
						if( vars_m_SectionRow.PrintOrder < 0 && vars_m_SectionRow3.PrintOrder < 0 &&
							vars_m_SectionRow != vars_m_SectionRow3 &&
							vars_m_SectionRow3.Y0 < vars_m_SectionRow.Y0 &&
							vars_m_SectionRow3.X0 < vars_m_SectionRow.X0 )
							vars_m_SectionRow = vars_m_SectionRow3;
					}
				}
				vars_m_SectionRow.PrintOrder = vars_g_Loop++;
			}

			this.SectionList.Clear( );
			{
				Section vars_s_Section2 = new Section( 0 );
				SectionList.Add( vars_s_Section2 );
				vars_s_Section2.RowList = pageRow.RowList;
				vars_s_Section2.RowList.Sort( new SectionRowSort( ( int )SectionRowSort.SortOrder.PrintOrder ) );
			}
		}//end  SetRowPrint2


		/// <summary>
		/// Orders the sections from top to bottom, starting
		/// with the leftmost section of each line.
		/// </summary>
		private void SetColumnPrint( )
		{
			// Repeatedly takes the highest unprinted section, steps left to the leftmost unprinted
			// section on its line, marks that one Printed and gives it the next print order.
			// Sections stay Printed afterwards, so a second call finds none left and only re-sorts
			// by the existing PrintOrder.
			Section vars_g_Section;
			new Section( -1 );
			int vars_a_Elements = SectionList.Count;
			int vars_a_Loc = 0;
			bool vars_a_Match = true;
			int vars_a_PrintOrder = 0;

			if( SectionList.Count == 0 )
				return;

			// The loop ends when GetTopSection finds nothing left; each matched pass marks one
			// section Printed, so the counter bound of one more than the section count is never
			// the limit that stops it.
			while( vars_a_Match == true && vars_a_Loc <= vars_a_Elements )
			{
				vars_g_Section = GetTopSection( ref vars_a_Match );
				if( vars_a_Match == true )
				{
					vars_g_Section = GetLeftmostSection( vars_g_Section );
					vars_g_Section.Status = Section.Section_Status.Printed;
					vars_g_Section.PrintOrder = vars_a_PrintOrder++;
				}
				vars_a_Loc++;
			}//end while

			// Final list order is by PrintOrder.
			SectionList.Sort( new SectionSort( ( int )SectionSort.SortOrder.PrintOrder ) );
		}//end SetColumnPrint


		/// <summary>
		/// Finds the highest section that is not printed yet.
		/// </summary>
		/// <param name="vars_a_Match"></param>
		/// <returns></returns>
		private Section GetTopSection( ref bool vars_a_Match )
		{
			// Returns the unprinted section with the smallest Y0, preferring the larger Y1 when
			// tops are equal and the later one on a full tie. When every section is Printed,
			// vars_a_Match comes back false with a placeholder section.
			Section vars_g_Section = new Section( -1 );
			int vars_z_Y0 = -1;
			int vars_c_Y1 = -1;
			vars_a_Match = false;
			foreach( Section vars_s_Section in SectionList )
			{
				if( vars_s_Section.Status == Section.Section_Status.Printed )
					continue;
				if( vars_z_Y0 >= 0 && vars_z_Y0 < vars_s_Section.Y0 )
					continue;
				if( vars_z_Y0 == vars_s_Section.Y0 && vars_c_Y1 > vars_s_Section.Y1 )
					continue;

				vars_z_Y0 = vars_s_Section.Y0;
				vars_c_Y1 = vars_s_Section.Y1;
				vars_g_Section = vars_s_Section;
				vars_a_Match = true;
			}
			return vars_g_Section;
		}//end GetTopSection


		/// <summary>
		/// Finds the leftmost section on the same line as the current one.
		/// </summary>
		/// <param name="current"></param>
		/// <returns></returns>
		private Section GetLeftmostSection( Section current )
		{
			// Walks left along the current line: a candidate must be unprinted, share a pixel row
			// with the current choice and lie wholly to its left; after the first step it also
			// needs a smaller Y0 than the last choice, so the walk ends. With A at x 400–500, y
			// 80–120 and B at x 0–100, y 100–140, GetTopSection picks A, but B overlaps it
			// vertically and lies to its left, so B is printed first.
			Section vars_w_Section = current;
			int vars_z_Y0 = -1;
			bool vars_i_Loop = true;

			while( vars_i_Loop )
			{
				vars_i_Loop = false;
				foreach( Section vars_s_Section in SectionList )
				{
					if( vars_s_Section.Status == Section.Section_Status.Printed )
						continue;
					if( vars_s_Section.SectionNumber == vars_w_Section.SectionNumber )
						continue;
					if( vars_s_Section.Y0 <= vars_w_Section.Y1
						&& vars_s_Section.Y1 >= vars_w_Section.Y0
						&& vars_s_Section.X1 < vars_w_Section.X0 )
					{
						if( vars_z_Y0 < 0 || vars_z_Y0 > vars_s_Section.Y0 )
						{
							vars_w_Section = vars_s_Section;
							vars_z_Y0 = vars_w_Section.Y0;
							vars_i_Loop = true;
						}
					}
				}
			}
			return vars_w_Section;
		}//end GetLeftmostSection


		/// <summary>
		/// Sets the print order of the rows in each section.
		/// </summary>
		private void CalcPositionForPrint( )
		{
			// Sets PrintOrder for the rows of each section and sorts each RowList by it.
			foreach( Section vars_s_Section in SectionList )
			{
				SetSectionRowPrint( vars_s_Section );
				vars_s_Section.RowList.Sort( new SectionRowSort( ( int )SectionRowSort.SortOrder.PrintOrder ) );
			}
		}//end CalcPositionForPrint


		/// <summary>
		/// Orders the rows of a section from top to bottom, starting
		/// with the leftmost row of each line.
		/// </summary>
		/// <param name="pSection"></param>
		private void SetSectionRowPrint( Section pSection )
		{
			// Same scheme as SetColumnPrint for rows: take the highest unprinted row, move to a
			// row on its left, mark it Printed and number it. Rows stay Printed afterwards;
			// SetRowPrint resets them, the ColumnFormat path does not.
			SectionRow vars_g_SectionRow = new SectionRow( -1 );
			int vars_a_Rows = pSection.RowList.Count;
			int vars_a_Loc = 0;
			bool vars_a_Match = true;
			int vars_a_PrintOrder = 0;

			if( pSection.RowList.Count == 0 )
				return;

			while( vars_a_Match == true && vars_a_Loc <= vars_a_Rows )
			{
				vars_g_SectionRow = GetTopRow( pSection, ref vars_a_Match );
				if( vars_a_Match == true )
				{
					vars_g_SectionRow = GetLeftmostRow( pSection, vars_g_SectionRow );
					vars_g_SectionRow.Status = SectionRow.Row_Status.Printed;
					vars_g_SectionRow.PrintOrder = vars_a_PrintOrder++;
				}
				vars_a_Loc++;
			}//end while
		}//end SetSectionRowPrint


		/// <summary>
		/// Finds the highest row of a section that is not printed yet.
		/// </summary>
		/// <param name="pSection"></param>
		/// <param name="vars_a_Match"></param>
		/// <returns></returns>
		private SectionRow GetTopRow( Section pSection, ref bool vars_a_Match )
		{
			// Returns the unprinted row with the smallest Y0, the first in list order among equal
			// tops; when every row is Printed, vars_a_Match is false and a placeholder row comes
			// back.
			SectionRow vars_g_SectionRow = new SectionRow( -1 );
			int vars_z_Y0 = -1;
			vars_a_Match = false;
			foreach( SectionRow vars_m_SectionRow in pSection.RowList )
			{
				if( vars_m_SectionRow.Status == SectionRow.Row_Status.Printed )
					continue;
				if( vars_z_Y0 < 0 || vars_z_Y0 > vars_m_SectionRow.Y0 )
				{
					vars_z_Y0 = vars_m_SectionRow.Y0;
					vars_g_SectionRow = vars_m_SectionRow;
					vars_a_Match = true;
				}
			}
			return vars_g_SectionRow;
		}//end GetTopRow


		/// <summary>
		/// Finds the leftmost row on the same line as the current one.
		/// </summary>
		/// <param name="pSection"></param>
		/// <param name="current"></param>
		/// <returns></returns>
		private SectionRow GetLeftmostRow( Section pSection, SectionRow current )
		{
			// A single pass: whenever an unprinted row shares a pixel row with the current choice
			// and starts further left, it becomes the choice, and later rows are compared with it.
			SectionRow vars_w_Row = current;

			foreach( SectionRow vars_m_SectionRow in pSection.RowList )
			{
				if( vars_m_SectionRow.Status == SectionRow.Row_Status.Printed )
					continue;
				if( vars_m_SectionRow.RowNumber == vars_w_Row.RowNumber )
					continue;
				if( vars_m_SectionRow.Y0 <= vars_w_Row.Y1
					&& vars_m_SectionRow.Y1 >= vars_w_Row.Y0
					&& vars_m_SectionRow.X0 < vars_w_Row.X0 )
				{
					vars_w_Row = vars_m_SectionRow;
				}
			}
			return vars_w_Row;
		}//end GetLeftmostRow

		#endregion


		/// <summary>
		/// 
		/// </summary>
		private void PrintSectionResults( )
		{
			Section vars_a_Section;

			Console.WriteLine( Strings.SectionResultsHeader );
			foreach( Section vars_s_Section in this.SectionList )
			{
				vars_a_Section = vars_s_Section;
				Console.WriteLine( vars_a_Section.PrintOrder.ToString( ) + ":" +
					vars_a_Section.SectionNumber
					+ ": (" + vars_a_Section.X0.ToString( "D5" ) +
					"," + vars_a_Section.Y0.ToString( "D5" ) + Strings.SectionResultsSeparator +
					vars_a_Section.X1.ToString( "D5" ) + "," + vars_a_Section.Y1.ToString( "D5" ) + ") " );
			}
			Console.WriteLine( " " );
		}//end PrintSectionResults


		private void PrintRowResults( Section pSection )
		{
			Console.WriteLine( Strings.RowResultsHeader );
			foreach( SectionRow vars_m_SectionRow in pSection.RowList )
			{
				Console.WriteLine( vars_m_SectionRow.PrintOrder.ToString( ) + ":" +
					vars_m_SectionRow.RowNumber
					+ ": (" + vars_m_SectionRow.X0.ToString( "D5" ) +
					"," + vars_m_SectionRow.Y0.ToString( "D5" ) + Strings.RowResultsSeparator +
					vars_m_SectionRow.X1.ToString( "D5" ) + "," + vars_m_SectionRow.Y1.ToString( "D5" ) + ") " );
			}
			Console.WriteLine( " " );
		}//end PrintRowResults


		/// <summary>
		/// Rounds decimals.  It is safe for positive and negative numbers.
		/// </summary>
		/// <param name="pDecimal"></param>
		/// <returns></returns>
		private decimal RoundDecimal( decimal pDecimal )
		{
			// Rounds half away from zero: 4.5 gives 5, −4.5 gives −5, 4.2 gives 4; the cast to int
			// truncates toward zero, which the added or subtracted 0.5 turns into rounding.
			return ( pDecimal > 0 ? ( int )( pDecimal + 0.5m ) : ( int )( pDecimal - 0.5m ) );
		}//end RoundDecimal


		/// <summary>
		/// Sets the number of sections, rows, words and columns
		/// for the page.
		/// </summary>
		public void CalculateCounts( )
		{
			// Recounts from zero: sections, their rows, the words in rows and the ElementX entries
			// in words, as they stand at the time of the call.
			SectionCount = 0;
			RowCount = 0;
			WordCount = 0;
			ColumnCount = 0;
			foreach( Section vars_s_Section in this.SectionList )
			{
				SectionCount++;
				foreach( SectionRow vars_m_SectionRow in vars_s_Section.RowList )
				{
					RowCount++;
					foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
					{
						WordCount++;
						foreach( ElementX vars_q_Element in vars_w_Word.ElementList )
						{
							ColumnCount++;
						}
					}
				}
			}
		}//end CalculateCounts


		/// <summary>
		/// 
		/// </summary>
		/// <param name="vars_o_X"></param>
		/// <returns></returns>
		private decimal Round( decimal vars_o_X )
		{
			// Same rounding as RoundDecimal, half away from zero.
			return ( vars_o_X > 0 ? ( int )( vars_o_X + 0.5m ) : ( int )( vars_o_X - 0.5m ) );
		}//end Round


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pList"></param>
		/// <param name="datax"></param>
		/// <returns></returns>
		private int ProcessSpaces( string pList, ref int[] datax )
		{
			// Works on a 100-bin histogram of gap widths: the command equal to Strings.PrintSpaces
			// prints every bin, the one equal to Strings.ResetSpacesCommand zeroes them, and "GET"
			// returns the row's word-gap threshold. Every command other than "GET" returns 0.
			int x = 0;
			int y = 0;
			/* For debug purposes. */
			if( pList == Strings.PrintSpaces )
			{
				Console.WriteLine( "" );
				for( y = 0; y < 100; y++ )
				{
					Console.WriteLine( datax[ y ].ToString( ) );
				}
			}
			if( pList == Strings.ResetSpacesCommand )
			{
				for( y = 0; y < 100; y++ )
				{
					datax[ y ] = 0;
				}
			}
			if( pList == "GET" )
			{
				// Finds the most frequent gap, scanning from 99 down with >=, so among equal
				// counts the smallest gap wins; an all-zero histogram leaves the location at 0.
				int vars_g_Max = 0;
				int vars_j_Loc = 0;
				for( y = 99; y >= 0; y-- )
				{
					if( datax[ y ] >= vars_g_Max )
					{
						vars_g_Max = datax[ y ];
						vars_j_Loc = y;
					}
				}
				// Twice the most frequent gap is the lowest width that can count as a break
				// between words.
				vars_j_Loc = vars_j_Loc * 2;
				bool vars_a_Jump = false;
				for( y = vars_j_Loc; y < 100; y++ )
				{
					if( datax[ y ] > 0 )
					{
						vars_a_Jump = true;
						break;
					}
				}
				// No gap at or above twice the mode returns 99, which no capped PrefixSpace
				// exceeds, so the row stays one word: with every gap equal to 3, the doubled value
				// is 6 and no bin from 6 up is filled.
				if( vars_a_Jump == false )
				{
					x = 99;
					return x;
				}
				int widthCount = 0;
				int widthSum = 0;
				// Averages the distinct gap widths that occur, not weighted by how often. widthSum /
				// widthCount is integer division, and 2 is then added. Gaps 2, 3 and 10 give 15 / 3 + 2 =
				// 7.
				for( y = 0; y < 99; y++ )
				{
					if( datax[ y ] > 0 )
					{
						widthCount++;
						widthSum = widthSum + y;
					}
				}
				int vars_b_Result = 0;
				if( widthCount > 0 )
				{
					// The start is the mean of the distinct gap widths plus 2; if bins from there
					// upward stay filled for fewer than 4 steps before a hole or twice the mode,
					// the threshold moves to that point. Gaps 1, 2, 3, 5, 6 and 9 once each and 4
					// five times: the mode 4 doubles to 8, 30 / 7 = 4 plus 2 gives 6, bin 6 is
					// filled and bin 7 empty, so 7 comes back and only the 9 splits.
					vars_b_Result = Convert.ToInt32( Round(widthSum / widthCount + 2) );
					for( y = vars_b_Result; y < vars_j_Loc; y++ )
					{
						if( datax[ y ] == 0 )
							break;
					}
					if( y - vars_b_Result < 4 )
						vars_b_Result = y;
				}
				x = vars_b_Result;
			}
			return x;
		}//end ProcessSpaces


		/// <summary>
		/// For debugging only.  Returns time with current status.
		/// </summary>
		/// <param name="pStatus"></param>
		private void WriteStatus( string pStatus )
		{
			// Writes only when debug is on, adding the current time formatted by
			// Strings.TimeFormat.
			if( debug == true )
			{
				DateTime vars_d_Now = System.DateTime.Now;
				Console.WriteLine( pStatus + ": " + vars_d_Now.ToString( Strings.TimeFormat ) );
			}
		}//end WriteStatus


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string ToString( FormatType pFormatType )
		{
			// Chooses the text layout by format, then applies BeautifyText; every format other
			// than ColumnFormat uses the row layout.
			string vars_s_Words = "";
			if( pFormatType == FormatType.ColumnFormat )
				vars_s_Words = ToStringColumn( );
			else
				vars_s_Words = ToStringRow( );
			vars_s_Words = BeautifyText( vars_s_Words );
			return vars_s_Words;
		}//end ToString


		/// <summary>
		/// 
		/// </summary>
		/// <param name="pWords"></param>
		/// <returns></returns>
		private string BeautifyText( string pWords )
		{
			string vars_s_Words = pWords;
			// Removes a space placed before a colon, which appears when a colon starts a word,
			// because words are joined with single spaces.
			vars_s_Words = vars_s_Words.Replace( @" :", ":" );
			return vars_s_Words;
		}//end BeautifyText


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string ToStringColumn( )
		{
			// Builds text section by section in list order: characters of each word, words joined
			// by spaces, rows joined by a space or a newline, sections joined by
			// Strings.ColumnSectionSeparator. Also stores each word's text in WordValue and each
			// row's in RowValue.
			string vars_s_Section = "";
			string vars_s_Row = "";
			string vars_s_Word = "";
			string vars_s_Characters = "";
			SectionRow vars_g_PreviousSectionRow = new SectionRow( -1 );

			foreach( Section vars_s_Page in this.SectionList )
			{
				vars_s_Characters = "";
				foreach( SectionRow vars_m_SectionRow in vars_s_Page.RowList )
				{
					vars_s_Row = "";
					foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
					{
						vars_s_Word = "";
						foreach( ElementX vars_q_Element in vars_w_Word.ElementList )
						{
							// Elements with no positive code or marked Ignore are left out;
							// Convert.ToChar turns the code into one UTF-16 character.
							if( vars_q_Element.CodeValue > 0 && vars_q_Element.Ignore == false )
							{
								vars_s_Word = vars_s_Word + (
								Convert.ToChar( vars_q_Element.CodeValue ) ).ToString( );
							}
						}
						vars_w_Word.WordValue = vars_s_Word.Trim( );
						vars_s_Row = vars_s_Row + " " + vars_s_Word.Trim( );
					}
					/// Check for flowing text based on row distances.
					if( vars_g_PreviousSectionRow.RowNumber >= 0 )
					{
						// A row that starts right of the previous row and shares pixel rows with
						// it continues the line after a space; otherwise a newline is added. The
						// previous row carries over into the next section, so a section's first
						// row also gets a separator, which the Trim at the section's end removes.
						if( vars_g_PreviousSectionRow.X1 < vars_m_SectionRow.X0 &&
							vars_g_PreviousSectionRow.Y1 >= vars_m_SectionRow.Y0 &&
							vars_g_PreviousSectionRow.Y0 <= vars_m_SectionRow.Y1 )
						{
							vars_s_Characters = vars_s_Characters + " ";
						}
						else
						{
							vars_s_Characters = vars_s_Characters + "\n";
						}
					}

					vars_g_PreviousSectionRow = vars_m_SectionRow;
					// RowValue is stored on the row object itself, through the previous-row
					// variable that now refers to it.
					vars_g_PreviousSectionRow.RowValue = vars_s_Row.Trim( );
					vars_s_Characters = vars_s_Characters + vars_s_Row.Trim( );
				}//end foreach
				// The final Trim removes trailing whitespace, including the last separator if that
				// separator is whitespace.
				vars_s_Section = vars_s_Section + vars_s_Characters.Trim( ) + Strings.ColumnSectionSeparator;
			}
			vars_s_Section = vars_s_Section.Trim( );
			return vars_s_Section;
		}//end ToStringColumn


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string ToStringRow( )
		{
			// Same construction as ToStringColumn, but rows sharing pixel rows are joined by a
			// space whatever their horizontal order, and a wide vertical gap adds a blank line.
			string vars_s_Section = "";
			string vars_s_Row = "";
			string vars_s_Word = "";
			string vars_s_Characters = "";
			SectionRow vars_g_PreviousSectionRow = new SectionRow( -1 );

			foreach( Section vars_s_Page in this.SectionList )
			{
				vars_s_Characters = "";
				foreach( SectionRow vars_m_SectionRow in vars_s_Page.RowList )
				{
					vars_s_Row = "";
					foreach( Word vars_w_Word in vars_m_SectionRow.WordList )
					{
						vars_s_Word = "";
						foreach( ElementX vars_q_Element in vars_w_Word.ElementList )
						{
							if( vars_q_Element.CodeValue > 0 && vars_q_Element.Ignore == false )
							{
								vars_s_Word = vars_s_Word + (
								Convert.ToChar( vars_q_Element.CodeValue ) ).ToString( );
							}
						}
						vars_w_Word.WordValue = vars_s_Word.Trim( );
						vars_s_Row = vars_s_Row + " " + vars_s_Word.Trim( );
					}

					/// Check for flowing text based on row distances.
					if( vars_g_PreviousSectionRow.RowNumber >= 0 )
					{
						if( vars_g_PreviousSectionRow.Y1 >= vars_m_SectionRow.Y0 &&
							vars_g_PreviousSectionRow.Y0 <= vars_m_SectionRow.Y1 )
						{
							vars_s_Characters = vars_s_Characters + " ";
						}
						else
						{
							vars_s_Characters = vars_s_Characters + "\n";
							int vars_a_Spacing = 0;
							vars_a_Spacing = vars_m_SectionRow.Y0 - vars_g_PreviousSectionRow.Y1;
							// A blank line is added when the gap between rows exceeds 1.5 times
							// the height of either row: a previous row 20 tall and a gap of 35
							// gives 35 > 30.
							if( vars_a_Spacing > vars_g_PreviousSectionRow.Height * 1.5 ||
								vars_a_Spacing > vars_m_SectionRow.Height * 1.5 )
								vars_s_Characters = vars_s_Characters + "\n";
						}
					}

					vars_g_PreviousSectionRow = vars_m_SectionRow;
					vars_g_PreviousSectionRow.RowValue = vars_s_Row.Trim( );
					vars_s_Characters = vars_s_Characters + vars_s_Row.Trim( );
				}//end foreach
				vars_s_Section = vars_s_Section + vars_s_Characters.Trim( ) + Strings.RowSectionSeparator;
			}
			vars_s_Section = vars_s_Section.Trim( );
			return vars_s_Section;
		}//end ToStringRow

		#region Public Properties

		/// <summary>
		/// 
		/// </summary>
		public bool SetDebug
		{ set { debug = value; } }
		
		/// <summary>
		/// 
		/// </summary>
		public Hashtable HashList
		{
			// Pixel matrices keyed by HashTableIndex; MergeElements reads two entries and adds
			// one, so it needs an entry for every element that may be merged.
			get { return hashList; }
			set { hashList = value; }
		}
		/// <summary>
		/// 
		/// </summary>
		public ArrayList SectionList
		{
			get { return sectionList; }
			set { sectionList = value; }
		}

		/// <summary>
		/// 
		/// </summary>
		public ArrayList ElementList
		{
			// Input to CalculateSections, which removes every element it places; after a
			// successful run the list is empty.
			get { return elementList; }
			set { elementList = value; }
		}

		/// <summary>
		/// 
		/// </summary>
		public double SectionHorizontalSpace
		{
			// Fraction of an element's width added on each side when CalculateSections gathers
			// neighbours.
			get { return sectionHorizontalSpace; }
			set { sectionHorizontalSpace = value; }
		}//end SectionHorizontalSpace


		/// <summary>
		/// 
		/// </summary>
		public double SectionVerticalSpace
		{
			// Fraction of an element's height added above and below when CalculateSections gathers
			// neighbours.
			get { return sectionVerticalSpace; }
			set { sectionVerticalSpace = value; }
		}//end SectionVerticalSpace

		/// <summary>
		/// 
		/// </summary>
		public bool ThinCharacters
		{
			// Handed to each Character that MergeElements creates to resample a combined matrix.
			get { return thinCharacters; }
			set { thinCharacters = value; }
		}//end ThinCharacters


		/// <summary>
		/// 
		/// </summary>
		public int MaximumCharacters
		{
			get { return maximumCharacters; }
			set { maximumCharacters = value; }
		}//end MaximumCharacters


		/// <summary>
		/// 
		/// </summary>
		public int MaximumSize
		{
			get { return maximumSize; }
			set { maximumSize = value; }
		}//end MaximumSize


		/// <summary>
		/// 
		/// </summary>
		public int MinimumSize
		{
			get { return minimumSize; }
			set { minimumSize = value; }
		}//end MinimumSize


		/// <summary>
		/// 
		/// </summary>
		public int MaximumWidth
		{
			// RemoveInvalidColumns deletes elements wider than this.
			get { return maximumWidth; }
			set { maximumWidth = value; }
		}//end MaximumWidth


		/// <summary>
		/// 
		/// </summary>
		public int MinimumWidth
		{
			// RemoveInvalidColumns deletes elements narrower than this.
			get { return minimumWidth; }
			set { minimumWidth = value; }
		}//end MinimumWidth


		/// <summary>
		/// 
		/// </summary>
		public int MaximumHeight
		{
			// RemoveInvalidColumns deletes elements taller than this.
			get { return maximumHeight; }
			set { maximumHeight = value; }
		}//end MaximumHeight


		/// <summary>
		/// 
		/// </summary>
		public int MinimumHeight
		{
			// RemoveInvalidColumns deletes elements shorter than this.
			get { return minimumHeight; }
			set { minimumHeight = value; }
		}//end MinimumHeight

		#endregion

		/// <summary>
		/// 
		/// </summary>
		public partial class Section : IComparable
		{
			/// <summary>
			/// Rows built by CalculateRows, which moves every element here out of ElementList.
			/// </summary>
			public ArrayList RowList = new ArrayList( );
			/// <summary>
			/// Elements gathered by CalculateSections; MergeSections appends the elements of
			/// absorbed sections.
			/// </summary>
			public ArrayList ElementList = new ArrayList( );
			public int SectionNumber;
			public int PrintOrder;
			public int X0;
			public int Y0;
			public int X1;
			public int Y1;
			public int Width;
			public int Height;
			/// <summary>
			/// Deleted marks a section absorbed in MergeSections; Printed marks one already ordered
			/// by SetColumnPrint.
			/// </summary>
			public Section_Status Status;

			#region Public Methods

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public override string ToString( )
			{
				return Strings.SectionLabel + SectionNumber.ToString( ) + "  [" +
					ElementList.Count.ToString( ) + "]";
			}//end ToString


			/// <summary>
			/// 
			/// </summary>
			public void SetSize( )
			{
				// Width and Height count pixels inclusively: X0 = 10 and X1 = 19 give 10, and
				// equal edges give 1. A negative result is made positive.
				if( X0 == X1 )
					Width = 1;
				else
					Width = X1 - X0 + 1;

				if( Y0 == Y1 )
					Height = 1;
				else
					Height = Y1 - Y0 + 1;

				if( Width < 0 )
					Width = Width * -1;
				if( Height < 0 )
					Height = Height * -1;
			}//end SetSize


			/// <summary>
			/// 
			/// </summary>
			/// <param name="pSection"></param>
			/// <returns></returns>
			public int CompareTo( object pSection )
			{
				// Orders ascending by Y0 and then X0: returns 1 when the other section is higher,
				// or equally high and further left, so this one sorts after it.
				Section vars_t_Section = ( Section )pSection;
				if( vars_t_Section.Y0 == this.Y0 && vars_t_Section.X0 == this.X0 ) return 0;
				if( vars_t_Section.Y0 < this.Y0 ) return 1;
				if( vars_t_Section.Y0 > this.Y0 ) return -1;
				if( vars_t_Section.X0 < this.X0 ) return 1;
				if( vars_t_Section.X0 > this.X0 ) return -1;
				return 0;
			}//end CompareTo

			#endregion

			public enum Section_Status : int
			{
				Normal = 0,
				Merged = 1,
				Deleted = 2,
				Printed = 3
			}
		}// end Section


		/// <summary>
		/// 
		/// </summary>
		public partial class SectionSort : IComparer
		{
			/// <summary>
			/// The SortOrder value given to the constructor.
			/// </summary>
			int sortOrder;

			/// <summary>
			/// 
			/// </summary>
			public enum SortOrder : int
			{
				SectionNumber = 0,
				PrintOrder = 1
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public int Compare( object x , object y )
			{
				// Compares by the key chosen at construction; an unknown key falls back to
				// SectionNumber.
				switch( sortOrder )
				{
					case ( int )SortOrder.SectionNumber:
						return ( ( Section )x ).SectionNumber.CompareTo( ( ( Section )y ).SectionNumber );
					case ( int )SortOrder.PrintOrder:
						return ( ( Section )x ).PrintOrder.CompareTo( ( ( Section )y ).PrintOrder );
					default:
						return ( ( Section )x ).SectionNumber.CompareTo( ( ( Section )y ).SectionNumber );
				}//end switch
			}// end Compare
		}//end SectionSort



		/// <summary>
		/// 
		/// </summary>
		public partial class SectionRow : IComparable
		{
			public ArrayList ElementList = new ArrayList( );
			public ArrayList WordList = new ArrayList( );
			public int RowNumber;
			/// <summary>
			/// Text of the row, set by ToStringColumn or ToStringRow.
			/// </summary>
			public string RowValue;
			public int PrintOrder;

			public int X0;
			public int Y0;
			public int X1;
			public int Y1;
			public int Width;
			public int Height;
			/// <summary>
			/// Widest gap kept inside a word, from ProcessSpaces in CalculateWords.
			/// </summary>
			public int HalfSpace;

			/// <summary>
			/// Sum computed by SetPosition.
			/// </summary>
			public int Position;
			public int AverageSpace;

			public Row_Status Status;

			#region Public Methods

			/// <summary>
			/// 
			/// </summary>
			public void SetPosition( )
			{
				// Marks stacked elements: each ordered pair whose X spans meet, one wholly higher
				// than the other (top and bottom both smaller), gets Position 1 for the upper and
				// 2 for the lower through SetPositionX. Positions are set here but not reset, so
				// an element keeps a mark from an earlier call.
				Position = 0;
				foreach( Element vars_t_Element in ElementList )
				{
					foreach( Element vars_p_Element in ElementList )
					{
						if(
							( vars_t_Element.X1 >= vars_p_Element.X0 && vars_t_Element.X1 <=
								vars_p_Element.X1
							) ||
							( vars_t_Element.X0 >= vars_p_Element.X0 && vars_t_Element.X0 <=
								vars_p_Element.X1
							)
						)
						{
							// Tops and bottoms must both differ in the same direction; a pair
							// where one element vertically encloses the other gets no marks.
							if( vars_t_Element.Y0 < vars_p_Element.Y0 &&
								vars_t_Element.Y1 < vars_p_Element.Y1 )
								SetPositionX( vars_t_Element, vars_p_Element, 1 );
							else if( vars_p_Element.Y0 < vars_t_Element.Y0 &&
								vars_p_Element.Y1 < vars_t_Element.Y1 )
								SetPositionX( vars_t_Element, vars_p_Element, 2 );
							// Adds the first element's Position for every pair whose spans meet,
							// an element paired with itself included.
							Position += vars_t_Element.Position;
						}
					}//end foreach
				}//end foreach
			}//end SetPosition


			/// <summary>
			/// Marks two stacked elements as upper and lower part and
			/// widens their common horizontal boundary.
			/// </summary>
			/// <param name="pElement"></param>
			/// <param name="pElement2"></param>
			/// <param name="pPosition"></param>
			public void SetPositionX( Element pElement , Element pElement2 , int pPosition )
			{
				// Also widens both elements' PositionX0/PositionX1 to the union of their spans, 0
				// meaning not yet set. An upper part over 5–7 and a lower part over 4–6 both end
				// with PositionX0 4 and PositionX1 7, so SetPrefix measures the pair's neighbours
				// from one shared span.
				if( pPosition == 1 )/* Above: Below */
				{
					pElement.Position = 1;
					pElement2.Position = 2;
				}
				if( pPosition == 2 )/* Below : Above */
				{
					pElement.Position = 2;
					pElement2.Position = 1;
				}
				if( pElement.PositionX0 == 0 ) { pElement.PositionX0 = pElement.X0; }
				if( pElement.PositionX1 == 0 ) { pElement.PositionX1 = pElement.X1; }

				if( pElement2.PositionX0 == 0 ) { pElement2.PositionX0 = pElement2.X0; }
				if( pElement2.PositionX1 == 0 ) { pElement2.PositionX1 = pElement2.X1; }

				if( pElement.PositionX0 < pElement2.PositionX0 ) { pElement2.PositionX0 = pElement.PositionX0; }
				if( pElement2.PositionX0 < pElement.PositionX0 ) { pElement.PositionX0 = pElement2.PositionX0; }

				if( pElement.PositionX1 > pElement2.PositionX1 ) { pElement2.PositionX1 = pElement.PositionX1; }
				if( pElement2.PositionX1 > pElement.PositionX1 ) { pElement.PositionX1 = pElement2.PositionX1; }

			}//end SetPositionX


			/// <summary>
			/// 
			/// </summary>
			public void SetPrefix( )
			{
				// Sets each element's PrefixSpace to the gap from the previous element in list
				// order, using X0/X1 for unstacked elements and PositionX0/PositionX1 for stacked
				// ones; the first element's PrefixSpace is left as it was. Previous right edge 20
				// and next left edge 24 give 24 − 20 + 1 = 5; two parts of one stack sharing the
				// span 4–7 give 4 − 7 + 1 = −2, which CalculateWords leaves out of its histogram
				// and never splits on.
				int vars_a_First = 1;
				int vars_a_X1 = 0;
				int vars_a_Difference = 0;
				foreach( Element vars_t_Element in ElementList )
				{
					if( vars_a_First == 0 )
					{
						vars_a_Difference = 0;
						if( vars_t_Element.Position == 0 )
							vars_a_Difference = vars_t_Element.X0 - vars_a_X1 + 1;
						else /* Based on the distance from the table boundary. */
							vars_a_Difference = vars_t_Element.PositionX0 - vars_a_X1 + 1;
						// Gaps of 100 or more are stored as 99, keeping them inside the 100-bin
						// histogram.
						if( vars_a_Difference < 100 )
							vars_t_Element.PrefixSpace = vars_a_Difference;
						else
							vars_t_Element.PrefixSpace = 99;
					}
					if( vars_t_Element.Position == 0 )
						vars_a_X1 = vars_t_Element.X1;
					else /* Based on the distance from the table boundary. */
						vars_a_X1 = vars_t_Element.PositionX1;
					vars_a_First = 0;
				}//end foreach
			}//end SetPrefix


			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public void SetSize( )
			{
				if( X0 == X1 )
					Width = 1;
				else
					Width = X1 - X0 + 1;

				if( Y0 == Y1 )
					Height = 1;
				else
					Height = Y1 - Y0 + 1;

				if( Width < 0 )
					Width = Width * -1;
				if( Height < 0 )
					Height = Height * -1;
			}//end SetSize


			/// <summary>
			/// 
			/// </summary>
			/// <param name="pSectionRow"></param>
			/// <returns></returns>
			public int CompareTo( object pSectionRow )
			{
				// Same ordering as Section.CompareTo: Y0 first, then X0.
				SectionRow vars_m_SectionRow = ( SectionRow )pSectionRow;
				if( vars_m_SectionRow.Y0 == this.Y0 && vars_m_SectionRow.X0 == this.X0 )
					return 0;
				if( vars_m_SectionRow.Y0 < this.Y0 )
					return 1;
				if( vars_m_SectionRow.Y0 > this.Y0 ) return -1;
				if( vars_m_SectionRow.X0 < this.X0 ) return 1;
				if( vars_m_SectionRow.X0 > this.X0 ) return -1;
				return 0;
			}//end CompareTo

			#endregion

			public enum Row_Status : int
			{
				Normal = 0,
				Merged = 1,
				Deleted = 2,
				Printed = 3
			}
		}//end SectionRow


		/// <summary>
		/// 
		/// </summary>
		public class Element : IComparable
		{
			/// <summary>
			/// Identity carried into ElementX copies by ToElementX; the grouping and column code
			/// match elements by ID.
			/// </summary>
			public int ID;
			/// <summary>
			/// Key into the page's hashList; starts equal to ID and moves to a new key each time
			/// MergeElements combines this element with another.
			/// </summary>
			public int HashTableIndex;

			/// <summary>
			/// Parts combined into this element, filled by MergeColumns.
			/// </summary>
			public ArrayList MergeList = new ArrayList( );
			public int Starting_X;
			public int Starting_Y;
			public int X0;
			public int Y0;
			public int X1;
			public int Y1;
			public int Height;
			public int Width;
			public int SectionNumber;
			public int RowNumber;
			public int ColumnNumber;
			public bool Dot;
			public bool Block;
			public bool Line;
			public int AlternateSection;
			public int AlternateRow;
			public int AlternateMargin;
			public int InnerSpaceHorizontalCount;
			public int InnerSpaceVerticalCount;
			public int BlackCount;
			public int PrefixSpace;
			/// <summary>
			/// 0 when not stacked, 1 for the upper and 2 for the lower part of a stacked pair, set
			/// by SectionRow.SetPositionX.
			/// </summary>
			public int Position;
			/// <summary>
			/// Shared horizontal span of a stack, 0 until SetPositionX sets it.
			/// </summary>
			public int PositionX0;
			public int PositionX1;
			public bool Ignore;

			public Element_Merge_Status MergeStatus;
			public Element_Status Status;
			public Element_Processing Processing;
			public int BlackCountSample;
			public int SampleWidth = 0;
			public int SampleHeight = 0;

			public Element( )
			{
			}

			/// <summary>
			/// An element as segmentation finds it: its hash key is its ID, and the column starts as the
			/// left edge until the columns are numbered.
			/// </summary>
			public Element( int pID , int pStarting_X , int pStarting_Y , int pX0 , int pY0 , int pX1 , int pY1 ,
				int pRowNumber , int pColumnNumber , int pBlackCount , int pBlackCountSample )
			{
				ID = pID;
				HashTableIndex = pID;
				Starting_X = pStarting_X;
				Starting_Y = pStarting_Y;
				X0 = pX0;
				Y0 = pY0;
				X1 = pX1;
				Y1 = pY1;
				RowNumber = pRowNumber;
				ColumnNumber = pColumnNumber;
				BlackCount = pBlackCount;
				BlackCountSample = pBlackCountSample;
				SetSize( );
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public void SetSize( )
			{
				if( X0 == X1 )
					Width = 1;
				else
					Width = X1 - X0 + 1;

				if( Y0 == Y1 )
					Height = 1;
				else
					Height = Y1 - Y0 + 1;

				if( Width < 0 )
					Width = Width * -1;
				if( Height < 0 )
					Height = Height * -1;
			}//end SetSize


			/// <summary>
			/// 
			/// </summary>
			/// <param name="pElement"></param>
			/// <returns></returns>
			public int CompareTo( object pElement )
			{
				// Same ordering as Section.CompareTo: Y0 first, then X0.
				Element vars_q_Element = ( Element )pElement;
				if( vars_q_Element.Y0 == this.Y0 && vars_q_Element.X0 == this.X0 ) return 0;
				if( vars_q_Element.Y0 < this.Y0 ) return 1;
				if( vars_q_Element.Y0 > this.Y0 ) return -1;
				if( vars_q_Element.X0 < this.X0 ) return 1;
				if( vars_q_Element.X0 > this.X0 ) return -1;
				return 0;
			}//end CompareTo
		}//end Element


		/// <summary>
		/// 
		/// </summary>
		public partial class SectionRowSort : IComparer
		{
			/// <summary>
			/// The SortOrder value given to the constructor.
			/// </summary>
			int sortOrder;

			/// <summary>
			/// 
			/// </summary>
			public enum SortOrder : int
			{
				RowNumber = 0,
				X0 = 1,
				Y0 = 2,
				PrintOrder = 3
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public int Compare( object x , object y )
			{
				// Compares by the key chosen at construction; an unknown key falls back to
				// RowNumber.
				switch( sortOrder )
				{
					case ( int )SortOrder.RowNumber:
						return ( ( SectionRow )x ).RowNumber.CompareTo( ( ( SectionRow )y ).RowNumber );
					case ( int )SortOrder.X0:
						return ( ( SectionRow )x ).X0.CompareTo( ( ( SectionRow )y ).X0 );
					case ( int )SortOrder.Y0:
						return ( ( SectionRow )x ).Y0.CompareTo( ( ( SectionRow )y ).Y0 );
					case ( int )SortOrder.PrintOrder:
						return ( ( SectionRow )x ).PrintOrder.CompareTo( ( ( SectionRow )y ).PrintOrder );
					default:
						return ( ( SectionRow )x ).RowNumber.CompareTo( ( ( SectionRow )y ).RowNumber );
				}//end switch
			}// end Compare
		}//end SectionRowSort


		/// <summary>
		/// 
		/// </summary>
		public partial class Word : IComparable
		{
			/// <summary>
			/// Character codes compared with CodeValue and LowerCodeValue by Process_Rule_One and
			/// Analyze_Twins_Letter_I.
			/// </summary>
			private const int UpperI = 73;
			private const int LowerL = 108;
			private const int DigitOne = 49;
			public ArrayList ElementList = new ArrayList( );
			public ArrayList ProcessList = new ArrayList( );
			/// <summary>
			/// One MergeElement per element, filled by CreateAllColumns and read by MergeColumns.
			/// </summary>
			public ArrayList MergedList = new ArrayList( );
			public int WordNumber;
			/// <summary>
			/// Text of the word, set by ToStringColumn or ToStringRow.
			/// </summary>
			public string WordValue;
			public int X0;
			public int Y0;
			public int X1;
			public int Y1;
			public int Width;
			public int Height;
			/// <summary>
			/// Margin, TopMargin and BottomMargin come from SetWordMargins; HalfwayPoint from
			/// SetZones_HalfHeight.
			/// </summary>
			public int Margin;
			public int TopMargin;
			public int BottomMargin;
			public int HalfwayPoint;

			public bool MixedHalfHeight;
			public bool ZoneAPrefixExists;
			/// <summary>
			/// Zone summary flags recomputed by SetZones_Zones and SetZones_ExcludeTwins and read
			/// by the twin and enforced-zone rules.
			/// </summary>
			public bool ZoneAExists;
			public bool ZoneBExists;
			public bool ZoneCExists;

			public bool AFlag;
			public bool BFlag;
			public bool CFlag;
			public bool Italics;

			public Word_Status Status;
			/// <summary>
			/// Source of the MapItem objects that the replacement rules switch characters to,
			/// through GetEnabledMapItem.
			/// </summary>
			public Engine CharacterNetwork = new Engine( );
			private int italicCodeValue;
			private double alternateResult;
			/// <summary>
			/// Score written over candidate scores by the half-height rules before Process chooses
			/// again.
			/// </summary>
			private double halfHeightPenalty;
			private double customRuleResult;
			private int alternateCodeValue;
			private int largeCodeValue;
			private int dashMapItem;
			private int periodMapItem;
			private int splitCodeValue;
			private int splitMapItem;
			private int lowerJMapItem;
			private int lowerICodeValue;

			#region Public Methods

			/// <summary>
			/// 
			/// </summary>
			public void ProcessItalics( )
			{
				if( Italics == false )
					return;
				foreach( ElementX vars_q_Element in this.ElementList )
				{
					if( vars_q_Element.WinnerCount( ) > 1 )
					{
						int vars_g_First = vars_q_Element.CodeValue;
						int vars_j_Second = italicCodeValue;
					}
				}
			}//end ProcessItalics

			#region Process Rule One

			/// <summary>
			/// Replaces the digit '1' with the lower-case 'l' when
			/// the neighbouring character is lower case.
			/// </summary>
			public void Process_Rule_One( )
			{
				// Resolves a '1' that could also be 'l': both candidates must be positive and not
				// ignored, and the element becomes lower-case 'l' when its left neighbour is lower
				// case (first pass) or its right neighbour is (second pass). The first pass runs
				// left to right and writes NetworkType as it goes, so in "a11" both digits change.
				// Any exception ends the rule without being rethrown.
				ElementX vars_o_Element1; //previous element
				ElementX vars_q_Element2;// Current element
				if( ElementList.Count <= 1 )
					return;
				try
				{
					//Compares with the previous character.
					for( int vars_t_Loop = 1; vars_t_Loop < this.ElementList.Count; vars_t_Loop++ )
					{
						vars_o_Element1 = ( ElementX )this.ElementList[ vars_t_Loop - 1 ];
						vars_q_Element2 = ( ElementX )this.ElementList[ vars_t_Loop ];

						if( vars_q_Element2.CodeValue == DigitOne
							&& vars_q_Element2.LowerCodeValue == LowerL
							&& vars_q_Element2.NumericIgnore == false
							&& vars_q_Element2.LowerIgnore == false
							&& vars_q_Element2.NumericCodeResult2 > 0
							&& vars_q_Element2.LowerCodeResult2 > 0 )
						{
							//Will select the Lower Case character if the previous character is
							//already a Lower case.
							if( vars_o_Element1.NetworkType == CaseType.LowerCase )
							{
								vars_q_Element2.NetworkType = CaseType.LowerCase;
								vars_q_Element2.CodeValue = LowerL;
							}
						}
					}

					//Will select the Lower Case character if the next character is
					//already a Lower case.
					for( int vars_t_Loop = 0; vars_t_Loop < this.ElementList.Count - 1; vars_t_Loop++ )
					{
						// The second pass also runs left to right but reads the right neighbour,
						// so in "11a" only the second digit changes, since the first one's
						// neighbour is still a digit when it is checked.
						vars_o_Element1 = ( ElementX )this.ElementList[ vars_t_Loop + 1 ];
						vars_q_Element2 = ( ElementX )this.ElementList[ vars_t_Loop ];

						if( vars_q_Element2.CodeValue == DigitOne
							&& vars_q_Element2.LowerCodeValue == LowerL
							&& vars_q_Element2.NumericIgnore == false
							&& vars_q_Element2.LowerIgnore == false
							&& vars_q_Element2.NumericCodeResult2 > 0
							&& vars_q_Element2.LowerCodeResult2 > 0 )
						{
							if( vars_o_Element1.NetworkType == CaseType.LowerCase )
							{
								vars_q_Element2.NetworkType = CaseType.LowerCase;
								vars_q_Element2.CodeValue = LowerL;
							}
						}
					}// end for
				}
				catch( Exception ex )
				{
					string stat = ex.Message;
				}//end catch
			}//end Process_Rule_One

			#endregion


			/// <summary>
			/// Resets the zone flag settings for word
			/// </summary>
			/// <returns></returns>
			public void SetZones_Zones( )
			{
				// Recomputes the word's zone flags: ZoneAExists is set when some element lacks its
				// ZoneA mark, ZoneCExists when some element lacks its ZoneC mark, and ZoneBExists
				// stays true only if every element has both marks. AFlag, BFlag and CFlag record
				// whether any element's chosen character has that zone in its CodeItem.
				AFlag = false;
				BFlag = false;
				CFlag = false;
				ZoneAExists = false;
				ZoneBExists = true;
				ZoneCExists = false;
				foreach( ElementX vars_q_Element in this.ElementList )
				{
					if( vars_q_Element.ZoneA == false )
						ZoneAExists = true;
					if( vars_q_Element.ZoneC == false )
						ZoneCExists = true;
					if( vars_q_Element.CodeItem.ZoneA == true )
						AFlag = true;
					if( vars_q_Element.CodeItem.ZoneB == true )
						BFlag = true;
					if( vars_q_Element.CodeItem.ZoneC == true )
						CFlag = true;
				}
				if( ZoneAExists == true || ZoneCExists == true )
				{
					ZoneBExists = false;
				}
			}//end SetZones_Zones


			/// <summary>
			/// Resets the zone flag settings for word
			/// </summary>
			/// <returns></returns>
			public void SetZones_ExcludeTwins( )
			{
				// Like SetZones_Zones, but only characters without a twin feed AFlag, BFlag and
				// CFlag; if every character has a twin, SetZones_Zones recomputes all flags from
				// every element.
				AFlag = false;
				BFlag = false;
				CFlag = false;
				ZoneAExists = false;
				ZoneBExists = true;
				ZoneCExists = false;

				bool vars_a_Found = false;

				foreach( ElementX vars_q_Element in this.ElementList )
				{
					if( vars_q_Element.ZoneA == false )
						ZoneAExists = true;
					if( vars_q_Element.ZoneC == false )
						ZoneCExists = true;
					if( vars_q_Element.CodeItem.HasTwin == false )
					{
						if( vars_q_Element.CodeItem.ZoneA == true )
							AFlag = true;
						if( vars_q_Element.CodeItem.ZoneB == true )
							BFlag = true;
						if( vars_q_Element.CodeItem.ZoneC == true )
							CFlag = true;
						vars_a_Found = true;
					}
				}
				if( ZoneAExists == true || ZoneCExists == true )
				{
					ZoneBExists = false;
				}
				if( vars_a_Found == false )
					SetZones_Zones( );
			}//end SetZones_ExcludeTwins

			/// <summary>
			/// Half-height line.
			/// </summary>
			public void SetZones_HalfHeight( )
			{
				// HalfwayPoint is Y0 plus half the inclusive height, rounded half to even by
				// Convert.ToInt32: Y0 = 100 with Y1 = 129 gives 115, and with Y1 = 130 gives
				// 115.5, so 116.
				HalfwayPoint = Convert.ToInt32( this.Y0 + ( decimal )0.5 * ( this.Y1 - this.Y0 + 1 ) );
				this.MixedHalfHeight = false;
				foreach( ElementX vars_q_Element in this.ElementList )
				{
					vars_q_Element.TopHalf = true;
					vars_q_Element.BottomHalf = true;

					//Check if the character lies entirely below the half point line.
					if( vars_q_Element.Y0 >= this.HalfwayPoint )
						vars_q_Element.TopHalf = false;

					//Check if the character lies entirely above the half point line.
					if( vars_q_Element.Y1 < this.HalfwayPoint )
						vars_q_Element.BottomHalf = false;

					// TopHalf is false for an element starting at or below the line, BottomHalf
					// false for one ending above it; MixedHalfHeight is set when any element lies
					// on only one side.
					if( vars_q_Element.TopHalf != vars_q_Element.BottomHalf )
						this.MixedHalfHeight = true;
				}
			}//end SetZones_HalfHeight


			/// <summary>
			/// Half-height line.
			/// </summary>
			public void SetZones_HalfHeight_Obsolete( )
			{
				// Variant that tests the top half against a line halfway between Y0 and TopMargin
				// rather than the word's middle and clears both flags first; ignored elements keep
				// their flags.
				this.HalfwayPoint = Convert.ToInt32( this.Y0 + ( decimal )0.5 * ( this.Y1 - this.Y0 + 1 ) );
				int vars_d_TopLine = Convert.ToInt32( this.Y0 + ( decimal )0.5 * ( this.TopMargin - this.Y0 + 1 ) );

				foreach( ElementX vars_q_Element in this.ElementList )
				{
					if( vars_q_Element.Ignore == false )
					{
						vars_q_Element.TopHalf = false;
						vars_q_Element.BottomHalf = false;
						if( vars_q_Element.Y0 <= vars_d_TopLine )
							vars_q_Element.TopHalf = true;
						if( vars_q_Element.Y1 >= this.HalfwayPoint )
							vars_q_Element.BottomHalf = true;
					}
				}
			}//end SetZones_HalfHeight_Obsolete

			#region Process Half Height

			/// <summary>
			/// 
			/// </summary>
			public void Process_HalfHeight( )
			{
				// For an element with several candidate cases whose special candidate is a
				// half-height shape but whose chosen character is not special: when the chosen
				// character's zones disagree with where the element lies, the upper, lower and
				// numeric scores all become halfHeightPenalty and Process chooses again, so the
				// special candidate can win. Words of one element are left alone.
				if( this.ElementList.Count <= 1 )
					return;
				foreach( ElementX vars_q_Element in this.ElementList )
				{
					if( vars_q_Element.WinnerCount( ) > 1
						&& vars_q_Element.SpecialIgnore == false
						&& vars_q_Element.SpecialCodeResult2 > 0
						&& vars_q_Element.NetworkType != CaseType.SpecialCharacters )
					{
						if( vars_q_Element.SpecialItem.TopHalf == true ||
							vars_q_Element.SpecialItem.BottomHalf == true )
						{

							// Disagreement means a zone A character on an element outside the top
							// half, a zone B or C character on one outside the bottom half, or, in
							// the next test, a zone B character on an element in just one half.
							if( ( vars_q_Element.TopHalf == false && vars_q_Element.CodeItem.ZoneA == true )
								|| ( vars_q_Element.BottomHalf == false && ( vars_q_Element.CodeItem.ZoneB == true || vars_q_Element.CodeItem.ZoneC == true ) ) )
							{
								vars_q_Element.UpperCodeResult2 = halfHeightPenalty;
								vars_q_Element.LowerCodeResult2 = halfHeightPenalty;
								vars_q_Element.NumericCodeResult2 = halfHeightPenalty;
								vars_q_Element.Process( );
							}
							else if( ( ( vars_q_Element.TopHalf == true && vars_q_Element.BottomHalf == false ) && vars_q_Element.CodeItem.ZoneB == true )
								|| ( ( vars_q_Element.TopHalf == false && vars_q_Element.BottomHalf == true ) && vars_q_Element.CodeItem.ZoneB == true ) )
							{
								vars_q_Element.UpperCodeResult2 = halfHeightPenalty;
								vars_q_Element.LowerCodeResult2 = halfHeightPenalty;
								vars_q_Element.NumericCodeResult2 = halfHeightPenalty;
								vars_q_Element.Process( );
							}
						}
					}
				}
			}//end Process_HalfHeight


			/// <summary>
			/// 
			/// </summary>
			public void Process_HalfHeight_Special( )
			{
				// For elements recognised as special characters whose half placement differs from
				// their special item's, switches to the item's Twin1 when that twin is enabled and
				// matches the element's TopHalf and BottomHalf exactly.
				foreach( ElementX vars_q_Element in this.ElementList )
				{
					if( vars_q_Element.SpecialIgnore == false &&
						vars_q_Element.SpecialCodeResult2 > 0 &&
						vars_q_Element.NetworkType == CaseType.SpecialCharacters )
					{
						if( vars_q_Element.SpecialItem.TopHalf == true ||
							vars_q_Element.SpecialItem.BottomHalf == true )
						{
							if( vars_q_Element.TopHalf != vars_q_Element.SpecialItem.TopHalf ||
								vars_q_Element.BottomHalf != vars_q_Element.SpecialItem.BottomHalf )
							{
								MapItem vars_s_MapItem = CharacterNetwork.GetEnabledMapItem( vars_q_Element.SpecialItem.Twin1 );
								if( vars_s_MapItem.CodeValue > 0 &&
									vars_s_MapItem.TopHalf == vars_q_Element.TopHalf &&
									vars_s_MapItem.BottomHalf == vars_q_Element.BottomHalf )
									ReplaceCharacter( vars_q_Element, vars_s_MapItem );
							}
						}
					}
				}
			}//end Process_HalfHeight_Special


			/// <summary>
			/// 
			/// </summary>
			public void Process_HalfHeight_Special2( )
			{
				// Same mismatch test as Process_HalfHeight_Special, but it lowers the special
				// score to halfHeightPenalty and lets Process choose again; needs at least two
				// elements and two positive candidates.
				if( this.ElementList.Count <= 1 )
					return;
				foreach( ElementX vars_q_Element in this.ElementList )
				{
					if( vars_q_Element.WinnerCount( ) > 1
						&& vars_q_Element.SpecialIgnore == false
						&& vars_q_Element.SpecialCodeResult2 > 0
						&& vars_q_Element.NetworkType == CaseType.SpecialCharacters )
					{
						if( vars_q_Element.SpecialItem.TopHalf == true ||
							vars_q_Element.SpecialItem.BottomHalf == true )
						{
							if( vars_q_Element.TopHalf != vars_q_Element.SpecialItem.TopHalf ||
								vars_q_Element.BottomHalf != vars_q_Element.SpecialItem.BottomHalf )
							{
								vars_q_Element.SpecialCodeResult2 = halfHeightPenalty;
								vars_q_Element.Process( );
							}
						}
					}
				}
			}//end Process_HalfHeight_Special2


			/// <summary>
			/// 
			/// </summary>
			public void Process_HalfHeight_Special3( )
			{
				// Size-based overrides: an element only in the bottom half becomes the period map
				// item if it is at most 4 × 4, or square and completely black (BlackCount equal to
				// its area). Each replacement that happens sets the special score to 1.
				MapItem vars_s_MapItem;
				MapItem vars_s_MapItem2;
				foreach( ElementX vars_q_Element in this.ElementList )
				{
					if( vars_q_Element.TopHalf == false && vars_q_Element.BottomHalf == true )
					{
						if( ( vars_q_Element.Width <= 4 && vars_q_Element.Height <= 4 ) ||
							( vars_q_Element.Width == vars_q_Element.Height && vars_q_Element.BlackCount == vars_q_Element.Width * vars_q_Element.Height ) )
						{
							vars_s_MapItem = CharacterNetwork.GetEnabledMapItem( periodMapItem );
							if( vars_s_MapItem.CodeValue > 0 )
							{
								ReplaceCharacter( vars_q_Element, vars_s_MapItem );
								vars_q_Element.SpecialCodeResult2 = 1;
							}
						}
					}

					// Any element at least 4 wide and at most 2 tall becomes the dash map item;
					// this runs after the period check, so a 4 × 2 element in the bottom half ends
					// as a dash when both items are enabled.
					if( vars_q_Element.Width >= 4 && vars_q_Element.Height <= 2 )
					{
						vars_s_MapItem2 = CharacterNetwork.GetEnabledMapItem( dashMapItem );
						if( vars_s_MapItem2.CodeValue > 0 )
						{
							ReplaceCharacter( vars_q_Element, vars_s_MapItem2 );
							vars_q_Element.SpecialCodeResult2 = 1;
						}
					}
				}
			}//end Process_HalfHeight_Special3

			#endregion


			/// <summary>
			/// 
			/// </summary>
			public void Process_Splits( )
			{
				// Joins two neighbours that both carry splitCodeValue and lie at most two pixels
				// apart: the first becomes the splitMapItem character and takes the union box, and
				// the second is marked Ignore.
				ElementX vars_q_Element = new ElementX( );
				ElementX vars_s_Element = new ElementX( );
				int vars_c_Count = this.ElementList.Count;
				for( int n = 0; n < vars_c_Count; n++ )
				{
					vars_q_Element = ( ElementX )this.ElementList[ n ];
					if( ( n + 1 ) < vars_c_Count )
					{
						vars_s_Element = ( ElementX )this.ElementList[ n + 1 ];
						// X1 + 2 ≥ next X0 allows a gap of up to two pixels: X1 = 10 with a next
						// X0 of 12 still qualifies, 13 does not.
						if( vars_q_Element.X1 + 2 >= vars_s_Element.X0 &&
							vars_s_Element.Ignore == false &&
							vars_q_Element.CodeValue == splitCodeValue &&
							vars_s_Element.CodeValue == splitCodeValue )
						{
							MapItem vars_s_MapItem = CharacterNetwork.GetEnabledMapItem( splitMapItem );
							ReplaceCharacter( vars_q_Element, vars_s_MapItem );
							if( vars_s_Element.X0 < vars_q_Element.X0 ) { vars_q_Element.X0 = vars_s_Element.X0; }
							if( vars_s_Element.X1 > vars_q_Element.X1 ) { vars_q_Element.X1 = vars_s_Element.X1; }
							if( vars_s_Element.Y0 < vars_q_Element.Y0 ) { vars_q_Element.Y0 = vars_s_Element.Y0; }
							if( vars_s_Element.Y1 > vars_q_Element.Y1 ) { vars_q_Element.Y1 = vars_s_Element.Y1; }
							vars_q_Element.Width = vars_q_Element.X1 - vars_q_Element.X0 + 1;
							vars_q_Element.Height = vars_q_Element.Y1 - vars_q_Element.Y0 + 1;
							vars_s_Element.Ignore = true;
						}
					}
				}
			}//end Process_Splits

			#region Process EnforcedZones


			/// <summary>
			/// 
			/// </summary>
			public void Process_EnforcedZones( )
			{
				// Needs at least two elements in the word.
				if( this.ElementList.Count <= 1 )
					return;

				foreach( ElementX vars_q_Element in this.ElementList )
				{
					// By C# precedence the test reads (more than one winner and the first custom
					// rule is EnforceZones) or the second custom rule is EnforceZones.
					if( vars_q_Element.WinnerCount( ) > 1 &&
						vars_q_Element.CodeItem.CustomRuleType == RuleType.EnforceZones ||
						vars_q_Element.CodeItem.CustomRuleType2 == RuleType.EnforceZones )
					{
						// When such a character needs zone C while ZoneCExists is false, meaning
						// every element reaches the bottom margin, the score of its current case
						// becomes customRuleResult and Process chooses again.
						if( vars_q_Element.CodeItem.ZoneC == true && ZoneCExists == false )
						{
							if( vars_q_Element.NetworkType == CaseType.UpperCase )
								vars_q_Element.UpperCodeResult2 = customRuleResult;
							else if( vars_q_Element.NetworkType == CaseType.LowerCase )
								vars_q_Element.LowerCodeResult2 = customRuleResult;
							else if( vars_q_Element.NetworkType == CaseType.Numeric )
								vars_q_Element.NumericCodeResult2 = customRuleResult;
							else if( vars_q_Element.NetworkType == CaseType.SpecialCharacters )
								vars_q_Element.SpecialCodeResult2 = customRuleResult;
							vars_q_Element.Process( );
						}

					}
				}
			}//end Process_EnforcedZones

			#endregion


			#region "Process Twins"
			/// <summary>
			/// 
			/// </summary>
			public void Process_Twins( )
			{
				// Twin choice needs at least two elements; the work happens in ProcessTwinZones.
				if( this.ElementList.Count <= 1 )
					return;
				ProcessTwinZones( );
			}//end Process_Twins


			/// <summary>
			/// 
			/// </summary>
			public void Process_Twins_Neighbor( int pTwin )
			{
				// For each element whose character has the twin selected by pTwin (1, 2 or 3),
				// finds the nearest element on each side that is neither ignored nor twin-bearing.
				// Only when both exist and both share the twin's NetworkType does the element
				// switch to the twin.
				ElementX vars_q_Element = new ElementX( );
				ElementX vars_u_ElementLeft = new ElementX( );
				ElementX vars_o_ElementRight = new ElementX( );
				MapItem vars_s_TwinCharacter = new MapItem( );

				int vars_c_Count = this.ElementList.Count;

				for( int n = 0; n < vars_c_Count; n++ )
				{
					vars_q_Element = ( ElementX )this.ElementList[ n ];
					if( vars_q_Element.CodeItem.HasTwin == false )
						continue;
					if( ( pTwin == 1 && vars_q_Element.CodeItem.Twin1 <= 0 ) ||
						( pTwin == 2 && vars_q_Element.CodeItem.Twin2 <= 0 ) ||
						( pTwin == 3 && vars_q_Element.CodeItem.Twin3 <= 0 ) )
						continue;

					bool vars_g_Left = false;
					int vars_e_LeftLoc;
					for( vars_e_LeftLoc = n - 1; vars_e_LeftLoc >= 0; vars_e_LeftLoc-- )
					{
						vars_u_ElementLeft = ( ElementX )this.ElementList[ vars_e_LeftLoc ];
						if( vars_u_ElementLeft.Ignore == false && vars_u_ElementLeft.CodeItem.HasTwin == false )
						{
							vars_g_Left = true;  break;
						}
					}
					bool vars_d_Right = false;
					for( int vars_e_RightLoc = n + 1; vars_e_RightLoc < vars_c_Count; vars_e_RightLoc++ )
					{
						vars_o_ElementRight = ( ElementX )this.ElementList[ vars_e_RightLoc ];
						if( vars_o_ElementRight.Ignore == false
							&& vars_o_ElementRight.CodeItem.HasTwin == false )
						{
							vars_d_Right = true;  break;
						}
					}
					//A character without neighbours on both sides is not computed.
					if( vars_g_Left == false )
						continue;

					if( vars_d_Right == false )
						continue;

					if( pTwin == 1 )
						vars_s_TwinCharacter = CharacterNetwork.GetEnabledMapItem( vars_q_Element.CodeItem.Twin1 );
					else if( pTwin == 2 )
						vars_s_TwinCharacter = CharacterNetwork.GetEnabledMapItem( vars_q_Element.CodeItem.Twin2 );
					else if( pTwin == 3 )
						vars_s_TwinCharacter = CharacterNetwork.GetEnabledMapItem( vars_q_Element.CodeItem.Twin3 );
					else
						continue;

					if( vars_q_Element.Ignore == true || vars_u_ElementLeft.Ignore == true ||
						vars_o_ElementRight.Ignore == true )
						continue;

					if( vars_s_TwinCharacter.CodeValue <= 0 )
						continue;
					if( vars_u_ElementLeft.NetworkType != vars_s_TwinCharacter.NetworkType )
						continue;
					if( vars_o_ElementRight.NetworkType != vars_s_TwinCharacter.NetworkType )
						continue;

					//Replace the element with the twin character
					ReplaceCharacter( vars_q_Element, vars_s_TwinCharacter );
				}
			}// end Process_Twins_Neighbor


			/// <summary>
			/// Chooses between a character and its twin by their zones.
			/// </summary>
			private void ProcessTwinZones( )
			{
				// Decides between a character and its Twin1 by zone A: of the two map items, the
				// one with zone A becomes the first choice and the other the second, and pairs
				// where both or neither have zone A are skipped. The word's zone flags must be
				// current. Rules run in order and the first that matches replaces the character;
				// an exception skips only that element.
				MapItem vars_s_TwinCharacter;
				MapItem vars_s_ElementMapItem;
				MapItem vars_s_ZoneMapItem;
				MapItem vars_s_ZoneMapItem2;

				foreach( ElementX vars_q_Element in this.ElementList )
				{
					try
					{
						if( vars_q_Element.CodeItem.HasTwin == false ||
							vars_q_Element.CodeItem.Twin1 <= 0 )
							continue;
						vars_s_TwinCharacter = CharacterNetwork.GetEnabledMapItem( vars_q_Element.CodeItem.Twin1 );

						vars_s_ElementMapItem = vars_q_Element.CodeItem;
						
						// Keep analyzing only when the twin's case has
						// a valid result for this Element.
						if( vars_s_TwinCharacter.CodeValue != 0 )
						{
							// When the twin is enabled, its case must hold a positive, non-ignored
							// score on this element, or the element is left as it is.
							bool vars_b_Valid =
								( vars_s_TwinCharacter.NetworkType == CaseType.UpperCase &&
								vars_q_Element.UpperIgnore == false &&
								vars_q_Element.UpperCodeResult2 > 0 ) ||
								( vars_s_TwinCharacter.NetworkType == CaseType.LowerCase &&
								vars_q_Element.LowerIgnore == false &&
								vars_q_Element.LowerCodeResult2 > 0 ) ||
								( vars_s_TwinCharacter.NetworkType == CaseType.Numeric &&
								vars_q_Element.NumericIgnore == false &&
								vars_q_Element.NumericCodeResult2 > 0 ) ||
								( vars_s_TwinCharacter.NetworkType == CaseType.SpecialCharacters &&
								vars_q_Element.SpecialIgnore == false &&
								vars_q_Element.SpecialCodeResult2 > 0 );
							if( vars_b_Valid == false )
								continue;
						}

						if( vars_s_ElementMapItem.ZoneA == true &&
							vars_s_TwinCharacter.ZoneA == false )
						{
							vars_s_ZoneMapItem = vars_s_ElementMapItem;
							vars_s_ZoneMapItem2 = vars_s_TwinCharacter;
						}
						else if( vars_s_ElementMapItem.ZoneA == false &&
								 vars_s_TwinCharacter.ZoneA == true )
						{
							vars_s_ZoneMapItem = vars_s_TwinCharacter;
							vars_s_ZoneMapItem2 = vars_s_ElementMapItem;
						}
						else
						{
							// Both are zone A or both are not zone A.
							continue;
						}

						//Replace a bottom zone character with top character from Zone A.
						if( vars_q_Element.CodeItem.ZoneA == true &&
							vars_q_Element.ZoneA == false &&
							ZoneAExists == true )
						{
							// A zone A character on an element without its own ZoneA mark, in a
							// word where ZoneAExists is set, takes the non-zone-A item.
							ReplaceCharacter( vars_q_Element, vars_s_ZoneMapItem2 );
							continue;
						}
						// When ZoneBExists, AFlag alone decides: set picks the zone A item, clear
						// picks the other.
						if( ZoneBExists == true && AFlag == true )
						{
							ReplaceCharacter( vars_q_Element, vars_s_ZoneMapItem );
							continue;
						}
						if( ZoneBExists == true && AFlag == false )
						{
							ReplaceCharacter( vars_q_Element, vars_s_ZoneMapItem2 );
							continue;
						}
						// Next, ZoneCExists without ZoneAExists picks the non-zone-A item; with
						// both set, a clear AFlag picks the non-zone-A item, and otherwise an
						// element with its own ZoneA mark picks the zone A item, as it also does
						// when only ZoneAExists is set.
						if( ZoneAExists == false && ZoneCExists == true )
						{
							ReplaceCharacter( vars_q_Element, vars_s_ZoneMapItem2 );
							continue;
						}

						//If AFlag is false, then it is more than
						//likely a bottom zone character.
						if( ZoneAExists == true && ZoneCExists == true && AFlag == false )
						{
							ReplaceCharacter( vars_q_Element, vars_s_ZoneMapItem2 );
							continue;
						}
						if( ZoneAExists == true && ZoneCExists == true && vars_q_Element.ZoneA == true )
						{
							ReplaceCharacter( vars_q_Element, vars_s_ZoneMapItem );
							continue;
						}
						if( ZoneAExists == true && ZoneCExists == false && vars_q_Element.ZoneA == true )
						{
							ReplaceCharacter( vars_q_Element, vars_s_ZoneMapItem );
							continue;
						}
					}
					catch( Exception ex )
					{
						string vars_s_Status = ex.Message;
					}
					
				}//end foreach
			}//end ProcessTwinZones


			/// <summary>
			/// 
			/// </summary>
			/// <param name="pCurrentElement"></param>
			/// <param name="pTargetMapItem"></param>
			/// <returns></returns>
			private void ReplaceCharacter( ElementX pCurrentElement, MapItem pTargetMapItem )
			{
				// Does nothing for an ignored element, a target equal to the current code, or a
				// disabled target with code 0. Otherwise the element takes the target's code, case
				// and item, and the target also becomes the item of its own case, so later case
				// checks see it.
				if( pCurrentElement.Ignore == true ||
					pCurrentElement.CodeValue == pTargetMapItem.CodeValue ||
					pTargetMapItem.CodeValue == 0 )
					return;

				pCurrentElement.CodeValue = pTargetMapItem.CodeValue;
				pCurrentElement.NetworkType = pTargetMapItem.NetworkType;
				pCurrentElement.CodeItem = pTargetMapItem;

				if( pTargetMapItem.NetworkType == CaseType.UpperCase )
					pCurrentElement.UpperItem = pTargetMapItem;
				else if( pTargetMapItem.NetworkType == CaseType.LowerCase )
					pCurrentElement.LowerItem = pTargetMapItem;
				else if( pTargetMapItem.NetworkType == CaseType.Numeric )
					pCurrentElement.NumericItem = pTargetMapItem;
				else if( pTargetMapItem.NetworkType == CaseType.SpecialCharacters )
					pCurrentElement.SpecialItem = pTargetMapItem;
			}//end ReplaceCharacter

			/// <summary>
			/// 
			/// </summary>
			public void Process_Fraternal1( )
			{
				// Twin2 rule using only the elements directly left and right: all three must be
				// not ignored and both neighbours must have the twin's NetworkType. The first and
				// last elements are skipped for lack of a neighbour on one side.
				ElementX vars_q_Element = new ElementX( );
				ElementX vars_u_ElementLeft = new ElementX( );
				ElementX vars_o_ElementRight = new ElementX( );
				MapItem vars_s_TwinCharacter = new MapItem( );

				int vars_c_Count = this.ElementList.Count;

				for( int n = 0; n < vars_c_Count; n++ )
				{
					vars_q_Element = ( ElementX )this.ElementList[ n ];
					if( vars_q_Element.CodeItem.HasTwin == false )
						continue;
					if( vars_q_Element.CodeItem.Twin2 <= 0 )
						continue;

					int vars_e_Middle;
					if( n - 1 < 0 || n + 1 >= vars_c_Count )
						continue;

					vars_e_Middle = n - 1;
					vars_u_ElementLeft = ( ElementX )this.ElementList[ vars_e_Middle ];

					vars_e_Middle = n + 1;
					vars_o_ElementRight = ( ElementX )this.ElementList[ vars_e_Middle ];

					vars_s_TwinCharacter = CharacterNetwork.GetEnabledMapItem( vars_q_Element.CodeItem.Twin2 );

					if( vars_q_Element.Ignore == true || vars_u_ElementLeft.Ignore == true ||
						vars_o_ElementRight.Ignore == true )
						continue;

					if( vars_s_TwinCharacter.CodeValue <= 0 )
						continue;
					if( vars_u_ElementLeft.NetworkType != vars_s_TwinCharacter.NetworkType )
						continue;
					if( vars_o_ElementRight.NetworkType != vars_s_TwinCharacter.NetworkType )
						continue;

					//Replace the element with the twin character
					ReplaceCharacter( vars_q_Element, vars_s_TwinCharacter );
				}//end for
			}//end Process_Fraternal1

			#endregion

			#region "Character Lower ij"
			/// <summary>
			/// An element recognised as lowerICodeValue with a positive lower score and
			/// BottomVertical set switches to lowerJMapItem; an exception skips only that element.
			/// </summary>
			public void Process_Lower_ij( )
			{
				MapItem vars_s_MapItem;
				foreach( ElementX vars_q_Element in this.ElementList )
				{
					try
					{
						if( vars_q_Element.Ignore == false &&
							vars_q_Element.LowerCodeResult2 > 0 &&
							vars_q_Element.CodeValue == lowerICodeValue &&
							vars_q_Element.BottomVertical == true )
						{
							//If 'i' is recognized with a descending stem, identify 'j'.
							vars_s_MapItem = CharacterNetwork.GetEnabledMapItem( lowerJMapItem );
							ReplaceCharacter( vars_q_Element, vars_s_MapItem );
						}
					}
					catch( Exception ex )
					{
						string vars_v_Status = ex.Message;
					}
				}
			}//end Process_Lower_ij


			/// <summary>
			/// Detects an upper-case 'I' that follows a lower-case
			/// character and replaces it with the lower-case 'l'.
			/// </summary>
			public void Analyze_Twins_Letter_I( )
			{
				// Switches an element from UpperI to its LowerItem when its lower candidate is
				// LowerL, both candidates are valid, and the element before it is lower case;
				// vars_c_Loop keeps the first element out, and the previous element is read after
				// its own possible switch.
				int vars_c_Loop = 0;
				ElementX vars_c_Previous = new ElementX( );

				foreach( ElementX vars_q_Element in this.ElementList )
				{
					try
					{
						if( vars_c_Loop > 0 && vars_q_Element.CodeValue == UpperI && vars_q_Element.LowerCodeValue == LowerL && vars_q_Element.UpperIgnore == false && vars_q_Element.LowerIgnore == false && vars_q_Element.UpperCodeResult2 > 0 && vars_q_Element.LowerCodeResult2 > 0 && vars_c_Previous.NetworkType == CaseType.LowerCase )
						{
							ReplaceCharacter( vars_q_Element, vars_q_Element.LowerItem );
						}
						vars_c_Previous = vars_q_Element;
						vars_c_Loop++;
					}
					catch( Exception ex )
					{
						string vars_s_Status = ex.Message;
					}
				}
			}//end Analyze_Twins_Letter_I

			#endregion


			public void SetSize( )
			{
				if( this.X0 == this.X1 )
					this.Width = 1;
				else
					this.Width = this.X1 - this.X0 + 1;

				if( this.Y0 == this.Y1 )
					this.Height = 1;
				else
					this.Height = this.Y1 - this.Y0 + 1;

				if( this.Width < 0 )
					this.Width = this.Width * -1;

				if( this.Height < 0 )
					this.Height = this.Height * -1;
			}//end SetSize


			/// <summary>
			/// 
			/// </summary>
			/// <param name="pCurrent"></param>
			/// <returns></returns>
			public int GetIndex( ElementX pCurrent )
			{
				// Index of the given object in ElementList by reference, or -1 when it is not
				// there.
				int vars_g_Index = 0;
				for( vars_g_Index = 0; vars_g_Index < this.ElementList.Count; vars_g_Index++ )
				{
					if( ( ElementX )this.ElementList[ vars_g_Index ] == pCurrent )
						return vars_g_Index;
				}

				return -1;
			}//end GetIndex


			/// <summary>
			/// 
			/// </summary>
			/// <param name="pWord"></param>
			/// <returns></returns>
			public int CompareTo( object pWord )
			{
				// Words order by left edge first and by top only between equal left edges, unlike
				// sections, rows and elements.
				Word vars_a_Word = ( Word )pWord;
				if( vars_a_Word.Y0 == this.Y0 && vars_a_Word.X0 == this.X0 ) return 0;
				if( vars_a_Word.X0 < this.X0 ) return 1;
				if( vars_a_Word.X0 > this.X0 ) return -1;
				if( vars_a_Word.Y0 < this.Y0 ) return 1;
				if( vars_a_Word.Y0 > this.Y0 ) return -1;
				return 0;
			}//end CompareTo

			#endregion

			public enum Word_Status : int
			{
				Normal = 0,
				Merged = 1,
				Deleted = 2,
				Printed = 3
			}
		}//end Word


		/// <summary>
		/// 
		/// </summary>
		public class ElementX : Element
		{
			/// <summary>
			/// CodeItem is the map item of the chosen character; the four per-case items hold each
			/// case's candidate.
			/// </summary>
			public MapItem CodeItem;
			public MapItem UpperItem;
			public MapItem LowerItem;
			public MapItem NumericItem;
			public MapItem SpecialItem;
			public int DisqualifyCount;
			public bool Disjoint;
			public int NumberOfParts;
			public bool InvalidDisjointConfiguration;
			public bool DiacriticalMark;
			public DotType DiacriticalMarkTypeOnTopType;
			public DotType DiacriticalMarkTypeOnBottomType;
			public bool DiacriticalMarkTypeOnTop;
			public bool DiacriticalMarkTypeOnBottom;
			public bool BaseCharacter;
			public int HoleCount;
			public bool DiacriticalMarkType_None;
			public bool DiacriticalMarkType_Dot;
			public bool DiacriticalMarkType_Circumflex;
			public bool DiacriticalMarkType_Grave;
			public bool DiacriticalMarkType_Acute;
			public bool DiacriticalMarkType_Diaeresis;
			public bool DiacriticalMarkType_Tilde;
			public bool DiacriticalMarkType_Ring;
			public bool DiacriticalMarkType_Comma;
			public int DiacriticalMark_HorizontalBreaks;
			public int DiacriticalMark_VerticalBreaks;
			public bool FlangeTopLeft;
			public bool FlangeTopRight;
			public bool FlangeBottomLeft;
			public bool FlangeBottomRight;
			public bool StemTopNot;
			public bool StemBottomNot;
			public bool TopVertical;
			public bool BottomVertical;
			public bool TopHalf = false;
			public bool BottomHalf = false;

			public double TopLeftSlope;
			public double BottomRightSlope;

			public bool ZoneA = false;
			public bool ZoneB = false;
			public bool ZoneC = false;
			public bool ResultFound = false;

			public int CodeTarget;
			/// <summary>
			/// Chosen character code; ToStringColumn and ToStringRow skip values of 0 or less.
			/// </summary>
			public int CodeValue;
			public string CodeChar = "";
			public CaseType NetworkType;

			/// <summary>
			/// Each case keeps its own candidate code, a raw score, a working score (Result2) that
			/// the rules rewrite, and an Ignore flag; CalculateResult chooses among the working
			/// scores.
			/// </summary>
			public int UpperCodeTarget;
			public int UpperCodeValue;
			public double UpperCodeResult;
			public double UpperCodeResult2;
			public string UpperCodeChar;
			public bool UpperIgnore;

			public int LowerCodeTarget;
			public int LowerCodeValue;
			public double LowerCodeResult;
			public double LowerCodeResult2;
			public string LowerCodeChar;
			public bool LowerIgnore;

			public int NumericCodeTarget;
			public int NumericCodeValue;
			public double NumericCodeResult;
			public double NumericCodeResult2;
			public string NumericCodeChar;
			public bool NumericIgnore;

			public int SpecialCodeTarget;
			public int SpecialCodeValue;
			public double SpecialCodeResult;
			public double SpecialCodeResult2;
			public string SpecialCodeChar;
			public bool SpecialIgnore;

			#region Public Methods

			/// <summary>
			/// Determines character preference within group.
			/// For example, Return 'I' instead of 'l' in the word 'Il' or
			/// 'III'.
			/// </summary>
			/// <param name="pIsAList"></param>
			/// <returns></returns>
			public void PreProcess( int[] pIsAList )
			{
				// If any case's code is in pIsAList and that case is not ignored, every case
				// outside the list is disabled with score −3 and every case in the list is enabled
				// with score 1, even one ignored before. With a list holding only the upper-case
				// 'I' code and candidates 'I' upper and 'l' lower, only upper stays, scoring 1.
				// With no enabled match nothing changes.
				bool vars_b_Lc = false;
				bool vars_c_Uc = false;
				bool vars_d_Numeric = false;
				bool vars_e_Special = false;
				int x_Loop = pIsAList.Length;
				for( int n = 0; n < x_Loop; n++ )
				{
					if( this.UpperCodeValue == pIsAList[ n ] )
						vars_c_Uc = true;
					if( this.LowerCodeValue == pIsAList[ n ] )
						vars_b_Lc = true;
					if( this.NumericCodeValue == pIsAList[ n ] )
						vars_d_Numeric = true;
					if( this.SpecialCodeValue == pIsAList[ n ] )
						vars_e_Special = true;
				}//end for
				if( ( vars_c_Uc == true && this.UpperIgnore == false ) ||
					( vars_b_Lc == true && this.LowerIgnore == false ) ||
					( vars_d_Numeric == true && this.NumericIgnore == false ) ||
					( vars_e_Special == true && this.SpecialIgnore == false ) )
				{
					this.UpperIgnore = true;
					this.LowerIgnore = true;
					this.NumericIgnore = true;
					this.SpecialIgnore = true;
					this.UpperCodeResult2 = -3;
					this.LowerCodeResult2 = -3;
					this.NumericCodeResult2 = -3;
					this.SpecialCodeResult2 = -3;
					if( vars_c_Uc == true )
					{
						this.UpperIgnore = false;
						this.UpperCodeResult2 = 1;
					}
					if( vars_b_Lc == true )
					{
						this.LowerIgnore = false;
						this.LowerCodeResult2 = 1;
					}
					if( vars_d_Numeric == true )
					{
						this.NumericIgnore = false;
						this.NumericCodeResult2 = 1;
					}
					if( vars_e_Special == true )
					{
						this.SpecialIgnore = false;
						this.SpecialCodeResult2 = 1;
					}
				}
			}//end PreProcess


			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public void Process( )
			{
				CalculateResult( );
			}//end Process


			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public void AttributeReset( )
			{
			}//end AttributeReset


			/// <summary>
			/// 
			/// </summary>
			public int WinnerCount( )
			{
				// Counts the cases that are enabled with a positive working score, from 0 to 4.
				int vars_c_Loc = 0;
				if( this.UpperIgnore == false && this.UpperCodeResult2 > 0 )
					vars_c_Loc++;
				if( this.LowerIgnore == false && this.LowerCodeResult2 > 0 )
					vars_c_Loc++;
				if( this.SpecialIgnore == false && this.SpecialCodeResult2 > 0 )
					vars_c_Loc++;
				if( this.NumericIgnore == false && this.NumericCodeResult2 > 0 )
					vars_c_Loc++;

				return vars_c_Loc;
			}//end WinnerCount


			/// <summary>
			/// Drops the result of the current case when another case
			/// also has a result, then processes the element again.
			/// </summary>
			public void ElementReset( )
			{
				// When another case also has a positive score, the current case's working score
				// becomes −1 so Process picks among the others; with no rival the score is kept.
				if( this.NetworkType == CaseType.UpperCase )
				{
					if( this.LowerCodeResult2 > 0 ||
						this.NumericCodeResult2 > 0 ||
						this.SpecialCodeResult2 > 0 )
					{
						this.UpperCodeResult2 = -1;
					}
				}
				else if( this.NetworkType == CaseType.LowerCase )
				{
					if( this.UpperCodeResult2 > 0 ||
						this.NumericCodeResult2 > 0 ||
						this.SpecialCodeResult2 > 0 )
					{
						this.LowerCodeResult2 = -1;
					}
				}
				else if( this.NetworkType == CaseType.Numeric )
				{
					if( this.UpperCodeResult2 > 0 ||
						this.LowerCodeResult2 > 0 ||
						this.SpecialCodeResult2 > 0 )
					{
						this.NumericCodeResult2 = -1;
					}
				}
				else if( this.NetworkType == CaseType.SpecialCharacters )
				{
					if( this.UpperCodeResult2 > 0 ||
						this.LowerCodeResult2 > 0 ||
						this.NumericCodeResult2 > 0 )
					{
						this.SpecialCodeResult2 = -1;
					}
				}
				Process( );
			}//end ElementReset

			#endregion

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			private void CalculateResult( )
			{
				// Takes the largest working score among enabled cases, checked in the order upper,
				// lower, numeric, special, so a tie goes to the earlier case. An ignored case
				// still counts as a score to beat: upper 0.9 ignored with lower 0.5 gives no
				// result and ResultFound false. When all four scores lie strictly between 0 and
				// 1e-11, the raw scores decide instead.
				this.ResultFound = true;

				if( this.UpperCodeResult2 < 0.00000000001 &&
					this.UpperCodeResult2 > 0 &&
					this.LowerCodeResult2 < 0.00000000001 &&
					this.LowerCodeResult2 > 0 &&
					this.NumericCodeResult2 < 0.00000000001 &&
					this.NumericCodeResult2 > 0 &&
					this.SpecialCodeResult2 < 0.00000000001 &&
					this.SpecialCodeResult2 > 0 )
				{
					CalculateResultX( );
					return;
				}

				if( this.UpperCodeResult2 > 0 && ( this.UpperCodeResult2 >= this.LowerCodeResult2 ) &&
					( this.UpperCodeResult2 >= this.NumericCodeResult2 ) &&
					( this.UpperCodeResult2 >= this.SpecialCodeResult2 ) && this.UpperIgnore == false )
				{
					this.CodeTarget = this.UpperCodeTarget;
					this.CodeValue = this.UpperCodeValue;
					this.CodeItem = UpperItem;
					this.NetworkType = CaseType.UpperCase;
				}
				else if( this.LowerCodeResult2 > 0 && ( this.LowerCodeResult2 >= this.UpperCodeResult2 ) &&
					( this.LowerCodeResult2 >= this.NumericCodeResult2 ) &&
					( this.LowerCodeResult2 >= this.SpecialCodeResult2 ) && this.LowerIgnore == false )
				{
					this.CodeTarget = this.LowerCodeTarget;
					this.CodeValue = this.LowerCodeValue;
					this.CodeItem = this.LowerItem;
					this.NetworkType = CaseType.LowerCase;
				}
				else if( this.NumericCodeResult2 > 0 && ( this.NumericCodeResult2 >= this.UpperCodeResult2 ) &&
					( this.NumericCodeResult2 >= this.LowerCodeResult2 ) &&
					( this.NumericCodeResult2 >= this.SpecialCodeResult2 ) && this.NumericIgnore == false )
				{
					this.CodeTarget = this.NumericCodeTarget;
					this.CodeValue = this.NumericCodeValue;
					this.CodeItem = NumericItem;
					this.NetworkType = CaseType.Numeric;
				}
				else if( this.SpecialCodeResult2 > 0 && ( this.SpecialCodeResult2 >= this.UpperCodeResult2 ) &&
					( this.SpecialCodeResult2 >= this.LowerCodeResult2 ) &&
					( this.SpecialCodeResult2 >= this.NumericCodeResult2 ) && this.SpecialIgnore == false )
				{
					this.CodeTarget = this.SpecialCodeTarget;
					this.CodeValue = this.SpecialCodeValue;
					this.CodeItem = SpecialItem;
					this.NetworkType = CaseType.SpecialCharacters;
				}
				else
				{
					this.ResultFound = false;
				}
			}//end CalculateResult


			/// <summary>
			/// Same choice made on the raw scores, used when every working score is a tiny positive
			/// value.
			/// </summary>
			private void CalculateResultX( )
			{
				this.ResultFound = true;

				if( this.UpperCodeResult > 0 && ( this.UpperCodeResult >= this.LowerCodeResult ) &&
					( this.UpperCodeResult >= this.NumericCodeResult ) &&
					( this.UpperCodeResult >= this.SpecialCodeResult ) && this.UpperIgnore == false )
				{
					this.CodeTarget = this.UpperCodeTarget;
					this.CodeValue = this.UpperCodeValue;
					this.CodeItem = UpperItem;
					this.NetworkType = CaseType.UpperCase;
				}
				else if( this.LowerCodeResult > 0 && ( this.LowerCodeResult >= this.UpperCodeResult ) &&
					( this.LowerCodeResult >= this.NumericCodeResult ) &&
					( this.LowerCodeResult >= this.SpecialCodeResult ) && this.LowerIgnore == false )
				{
					this.CodeTarget = this.LowerCodeTarget;
					this.CodeValue = this.LowerCodeValue;
					this.CodeItem = this.LowerItem;
					this.NetworkType = CaseType.LowerCase;
				}
				else if( this.NumericCodeResult > 0 && ( this.NumericCodeResult >= this.UpperCodeResult ) &&
					( this.NumericCodeResult >= this.LowerCodeResult ) &&
					( this.NumericCodeResult >= this.SpecialCodeResult ) && this.NumericIgnore == false )
				{
					this.CodeTarget = this.NumericCodeTarget;
					this.CodeValue = this.NumericCodeValue;
					this.CodeItem = NumericItem;
					this.NetworkType = CaseType.Numeric;
				}
				else if( this.SpecialCodeResult > 0 && ( this.SpecialCodeResult >= this.UpperCodeResult ) &&
					( this.SpecialCodeResult >= this.LowerCodeResult ) &&
					( this.SpecialCodeResult >= this.NumericCodeResult ) && this.SpecialIgnore == false )
				{
					this.CodeTarget = this.SpecialCodeTarget;
					this.CodeValue = this.SpecialCodeValue;
					this.CodeItem = SpecialItem;
					this.NetworkType = CaseType.SpecialCharacters;
				}
				else
				{
					this.ResultFound = false;
				}
			}//end CalculateResultX
		}//end ElementX


		/// <summary>
		/// Merged marks an element built from several parts by MergeColumns or the column passes;
		/// MergeColumns sets it back to Normal when the parts overlap vertically.
		/// </summary>
		public enum Element_Merge_Status : int
		{
			Normal = 0,
			Merged = 1
		}

		public enum Element_Processing : int
		{
			Item = 0,
			Heading = 1,
			Remove = 2
		}

		/// <summary>
		/// Deleted is the only value this file sets explicitly; RemoveInvalidColumns, MergeColumns
		/// and the column passes set it, and NormalizeColumns or the compaction loops remove such
		/// entries.
		/// </summary>
		public enum Element_Status : int
		{
			Parsed = 0,
			Filtered = 1,
			Deleted = 2,
			Error = 3
		}
	}//end Page class
}//end OCR namespace
