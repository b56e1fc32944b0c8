/*
 * Checks the candidate characters proposed for one glyph element against shape traits measured
 * from its pixel matrix. It overwrites the score of each candidate whose expected holes, stems,
 * flanges, corners, line breaks, horizontal lines, dots or marks disagree with the glyph.
 * Process_DiacriticalMarks first sorts the parts of a merged element into base character and marks
 * by vertical position. Process_Attributes then loads the matrix into the shared Characteristics
 * object and runs the rule chain in passes. Between passes, ResetErrors asks each network to
 * replace rejected candidates. Measurements are cached in fields guarded by flags that
 * Process_Attributes clears for each element.
 */
using System;

namespace BribeDor
{
	public sealed class Attributes
	{
		/// <summary>
		/// Number of extra passes of the rule chain. The loop in Process_Attributes runs i from 0
		/// to Iteration inclusive, so 2 gives at most three passes, with ResetErrors between passes
		/// but not after the last one.
		/// </summary>
		public int Iteration;
		/// <summary>
		/// Height ratio that separates a base character from a mark. With 2, a part 21 high beside
		/// one 10 high counts as base (21 &gt; 20), while 20 beside 10 does not, since the test is
		/// strictly greater. In the three-part case, the marks' combined span must be under this
		/// many times the lone part's height.
		/// </summary>
		public int mBaseCharacterProportion;
		/// <summary>
		/// Networks that ResetErrors asks for a next candidate once a set's score turns negative,
		/// one per character set. CharacterSetNetwork turns a code into the MapItem whose expected
		/// traits the rules read. They are assigned from outside and must be set before Disqualify
		/// or Process_Attributes runs, because ResetErrors uses them.
		/// </summary>
		public Engine UpperCaseCharacterNetwork;
		public Engine LowerCaseCharacterNetwork;
		public Engine NumericCharacterNetwork;
		public Engine SpecialCharacterNetwork;
		public Engine CharacterSetNetwork;
		/// <summary>
		/// Each flag records that a measurement was already taken for the current element, so rules
		/// run in every pass reuse it. reset_stemfunc1 guards stem_top and stem_bottom,
		/// reset_holefunc1 guards breakcounty and reset_holefunc2 guards breakcountx.
		/// reset_holefunc3 guards the hole count, reset_holefunc4 horiz_funcc, reset_holefunc5 the
		/// four corners, dotcornfunc the flange scan and reset_dotfunc1 the diaeresis check.
		/// </summary>
		private bool reset_stemfunc1;
		private bool reset_holefunc1;
		private bool reset_holefunc2;
		private bool reset_holefunc4;
		private bool reset_dotfunc1;
		private bool dotcornfunc;
		private bool reset_holefunc5;
		private bool reset_holefunc3;
		/// <summary>
		/// Taken once before the rule loop from the element's starting scores;
		/// characteristic_holefunc4_exception4 only runs its check when this is true.
		/// </summary>
		private bool middle_hole;
		private int breakcounty;
		private int breakcountx;
		private bool stem_top;
		private bool stem_bottom;
		private bool horiz_funcc;
		/// <summary>
		/// Set by characteristic_dot_corners before the loop and read by custom rules 11 and 12.
		/// </summary>
		private bool top_vertical;
		private bool bottom_vertical;
		/// <summary>
		/// Corner measures taken once per element in characteristic_rule_exception3 and compared
		/// there with tolerances derived from the matrix size.
		/// </summary>
		private int corner_ul;
		private int corner_lr;
		private int corner_ur;
		private int corner_ll;
		/// <summary>
		/// Rejection codes written into the CodeResult2 scores. mr2e92a carries a third decimal,
		/// -2.921, and characteristic_majority_func writes -4.2 and -4.1 directly instead of using
		/// a field. Since every code is negative, ResetErrors treats any of them as a rejection.
		/// </summary>
		private double mr2e98;
		private double mr2e50;
		private double mr2e51;
		private double mr2e52;
		private double mr2e53;
		private double mr2e97;
		private double mr2e21;
		private double mr2e2;
		private double mr2e3;
		private double mr2e0;
		private double mr2e96;
		private double mr2e40;
		private double mr2e20;
		private double mr2e9;
		private double mr2e10;
		private double mr2e12;
		private double mr2e11;
		private double mr2e30;
		private double mr2e8;
		private double mr2e93;
		private double mr2e92a;
		private double mr2e94;
		private double mr2e95;
		private double mr2e99;
		private double mr2e13;
		/// <summary>
		/// Supplies the element's matrix by HashTableIndex, the MinimumSpace below which a hole is
		/// dropped, and EnforceSpaceRules, which switches on the exact hole-count rule.
		/// </summary>
		private Segment SegCuts;
		private AutoScaleImage Bounces;
		/// <summary>
		/// Shared measurement object. Process_Attributes puts each element's matrix in it,
		/// holefunc_2holecheck sets its HoleCount, and most rules read its results, so the order of
		/// calls in the rule chain matters.
		/// </summary>
		private Characteristics chars;
		private Globalizer Param;

		/// <summary>
		/// Measures glyphs of pSegment. Each rule that rejects a candidate leaves its own negative
		/// score, -2 and the rule number as hundredths (mr2e51 gives -2.51), so a result shows which
		/// rule fired. pCode is not needed here; the helpers built with it decide.
		/// </summary>
		public Attributes(ref AutoScaleImage pRegistration, ref Segment pSegment, int pCode)
		{
			this.SegCuts = pSegment;
			this.Bounces = pRegistration;
			// One Characteristics instance serves every element this object handles; only its
			// Matrix and computed values change between elements.
			this.chars = new Characteristics();
			this.Param = new Globalizer();
			this.Iteration = 2;
			this.mBaseCharacterProportion = 2;
			this.mr2e98 = -2.98;
			this.mr2e50 = -2.5;
			this.mr2e51 = -2.51;
			this.mr2e52 = -2.52;
			this.mr2e53 = -2.53;
			this.mr2e97 = -2.97;
			this.mr2e21 = -2.21;
			this.mr2e2 = -2.02;
			this.mr2e3 = -2.03;
			this.mr2e0 = -2.0;
			this.mr2e96 = -2.96;
			this.mr2e40 = -2.4;
			this.mr2e20 = -2.2;
			this.mr2e9 = -2.09;
			this.mr2e10 = -2.1;
			this.mr2e12 = -2.12;
			this.mr2e11 = -2.11;
			this.mr2e30 = -2.3;
			this.mr2e8 = -2.08;
			this.mr2e93 = -2.93;
			this.mr2e92a = -2.921;
			this.mr2e94 = -2.94;
			this.mr2e95 = -2.95;
			this.mr2e99 = -2.99;
			this.mr2e13 = -2.13;
		}

		/// <summary>
		/// Entry point for merged or split glyphs; an element whose MergeStatus is Normal is left
		/// untouched. Other elements are marked Disjoint, then their parts are counted and
		/// oriented. Any exception is rethrown as a new plain Exception with the same message, so
		/// callers see the message but not the original type or stack.
		/// </summary>
		public void Process_DiacriticalMarks(Page.ElementX pElement, LanguageType pLanguageType)
		{
			try
			{
				if (pElement.MergeStatus == Page.Element_Merge_Status.Normal)
				{
					return;
				}
				// Disjoint is set before validation, so an element later flagged invalid still
				// counts as disjoint: Disqualify skips it and characteristic_dot_funcb treats it
				// by its merge status.
				pElement.Disjoint = true;
				ValidateNumberOfParts(pElement, pLanguageType);
				if (pElement.InvalidDisjointConfiguration == true)
				{
					return;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Allows at most two parts for English and Italian and at most three for Spanish, French,
		/// German and Swedish. A French element with four parts, for example, is flagged
		/// InvalidDisjointConfiguration and gets no orientation. Any other language returns with
		/// nothing set.
		/// </summary>
		public void ValidateNumberOfParts(Page.ElementX pElement, LanguageType pLanguageType)
		{
			LanguageType language = pLanguageType;
			switch (language)
			{
			default:
				return;
			case LanguageType.English:
			case LanguageType.Italian:
				if (pElement.MergeList.Count > 2)
				{
					pElement.InvalidDisjointConfiguration = true;
					return;
				}
				SetDiametrialMarkOrientation(pElement);
				return;
			case LanguageType.Spanish:
			case LanguageType.French:
			case LanguageType.German:
			case LanguageType.Swedish:
				if (pElement.MergeList.Count > 3)
				{
					pElement.InvalidDisjointConfiguration = true;
					return;
				}
				SetDiametrialMarkOrientation(pElement);
				return;
			}
		}

		/// <summary>
		/// Dispatches on the number of parts; an element with fewer than two parts gets no
		/// orientation.
		/// </summary>
		public void SetDiametrialMarkOrientation(Page.ElementX pElement)
		{
			if (pElement.MergeList.Count == 2)
			{
				SetDiamatricalMarkOrientation2(pElement);
				return;
			}
			if (pElement.MergeList.Count == 3)
			{
				SetDiamatricalMarkOrientation3(pElement);
			}
		}

		/// <summary>
		/// Handles two parts. One part must end (Y1) before the other starts (Y0); parts that
		/// overlap vertically return with no flags. The earlier part becomes TopHalf and the later
		/// BottomHalf, then heights decide which is the mark. With top height 30 and bottom 12, 30
		/// &gt; 24 makes the bottom part a mark under the base. Heights 15 and 12 pass neither test
		/// and leave only the half flags.
		/// </summary>
		public void SetDiamatricalMarkOrientation2(Page.ElementX pElement)
		{
			Page.ElementX elementX;
			Page.ElementX elementX2;
			Page.ElementX elementX3 = (Page.ElementX)pElement.MergeList[0];
			Page.ElementX elementX4 = (Page.ElementX)pElement.MergeList[1];
			if (elementX3.Y1 < elementX4.Y0)
			{
				elementX = elementX3;
				elementX2 = elementX4;
			}
			else if (elementX4.Y1 < elementX3.Y0)
			{
				elementX = elementX4;
				elementX2 = elementX3;
			}
			else
			{
				return;
			}
			elementX.TopHalf = true;
			elementX2.BottomHalf = true;
			if (elementX.Height > this.mBaseCharacterProportion * elementX2.Height)
			{
				pElement.DiacriticalMarkTypeOnBottom = true;
				elementX.BaseCharacter = true;
				elementX2.DiacriticalMark = true;
				return;
			}
			if (elementX2.Height > this.mBaseCharacterProportion * elementX.Height)
			{
				pElement.DiacriticalMarkTypeOnTop = true;
				elementX2.BaseCharacter = true;
				elementX.DiacriticalMark = true;
			}
		}

		/// <summary>
		/// Handles three parts by looking for two that share vertical range and one that stands
		/// apart. Whatever the variable names say, the pair ends up in elementX and elementX2 and
		/// the lone part in base_ElementX. All three overlapping pairwise, or no overlapping pair
		/// at all, returns with no flags.
		/// </summary>
		public void SetDiamatricalMarkOrientation3(Page.ElementX pElement)
		{
			// These new objects are replaced on every path that continues past the pair search.
			var elementX = new Page.ElementX();
			var elementX2 = new Page.ElementX();
			Page.ElementX base_ElementX = (Page.ElementX)pElement.MergeList[0];
			Page.ElementX dia_ElementX = (Page.ElementX)pElement.MergeList[1];
			Page.ElementX base_ElementX2 = (Page.ElementX)pElement.MergeList[2];
			int marksSpan = 0;
			int marksTop = 0;
			int marksBottom = 0;
			if (base_ElementX.Y0 < dia_ElementX.Y1 && base_ElementX.Y1 > dia_ElementX.Y0 && base_ElementX.Y0 < base_ElementX2.Y1 && base_ElementX.Y1 > base_ElementX2.Y0 && dia_ElementX.Y0 < base_ElementX2.Y1 && dia_ElementX.Y1 > base_ElementX2.Y0)
			{
				return;
			}
			// Parts 0 and 1 overlap, so they form the pair and part 2 is the lone part. This
			// branch also wins when part 0 overlaps both others; the lone part then overlaps the
			// pair, and the position test below returns.
			if (base_ElementX.Y0 < dia_ElementX.Y1 && base_ElementX.Y1 > dia_ElementX.Y0)
			{
				elementX = base_ElementX;
				elementX2 = dia_ElementX;
				base_ElementX = base_ElementX2;
			}
			else if (base_ElementX.Y0 < base_ElementX2.Y1 && base_ElementX.Y1 > base_ElementX2.Y0)
			{
				elementX = base_ElementX;
				elementX2 = base_ElementX2;
				base_ElementX = dia_ElementX;
			}
			else
			{
				// Only parts 1 and 2 can still form the pair; if they do not overlap either,
				// nothing is set. Part 0 stays as the lone part.
				if (dia_ElementX.Y0 >= base_ElementX2.Y1 || dia_ElementX.Y1 <= base_ElementX2.Y0)
				{
					return;
				}
				elementX = dia_ElementX;
				elementX2 = base_ElementX2;
			}
			// Both pair parts end before the lone part starts, so the pair is on top. Otherwise
			// both must start after the lone part ends, or the layout is mixed and the method
			// returns.
			if (elementX.Y1 < base_ElementX.Y0 && elementX2.Y1 < base_ElementX.Y0)
			{
				elementX.TopHalf = true;
				elementX2.TopHalf = true;
				base_ElementX.BottomHalf = true;
			}
			else
			{
				if (elementX.Y0 <= base_ElementX.Y1 || elementX2.Y0 <= base_ElementX.Y1)
				{
					return;
				}
				elementX.BottomHalf = true;
				elementX2.BottomHalf = true;
				base_ElementX.TopHalf = true;
			}
			// The pair's combined span runs from the smaller Y0 to the larger Y1, counted
			// inclusively: ranges 2 to 6 and 3 to 8 give 8 - 2 + 1 = 7.
			if (elementX.Y0 < elementX2.Y0)
			{
				marksTop = elementX.Y0;
			}
			else
			{
				marksTop = elementX2.Y0;
			}
			if (elementX.Y1 > elementX2.Y1)
			{
				marksBottom = elementX.Y1;
			}
			else
			{
				marksBottom = elementX2.Y1;
			}
			marksSpan = marksBottom - marksTop + 1;
			// The marks are accepted only when their span is under mBaseCharacterProportion times
			// the lone part's height; span 7 against a lone part 20 high passes, since 7 < 40.
			// Unlike the two-part case, both orientation flags are written, so exactly one is
			// true.
			if (marksSpan < this.mBaseCharacterProportion * base_ElementX.Height)
			{
				if (base_ElementX.TopHalf)
				{
					pElement.DiacriticalMarkTypeOnTop = false;
					pElement.DiacriticalMarkTypeOnBottom = true;
				}
				else
				{
					pElement.DiacriticalMarkTypeOnTop = true;
					pElement.DiacriticalMarkTypeOnBottom = false;
				}
				elementX.DiacriticalMark = true;
				elementX2.DiacriticalMark = true;
				base_ElementX.BaseCharacter = true;
			}
		}

		/// <summary>
		/// Types a top mark as Diaeresis. This needs three parts with the mark on top, two distinct
		/// parts flagged DiacriticalMark, and at least one of them passing dot_isbottom_good1.
		/// Two-part elements, other counts and a mark on the bottom leave the type unset.
		/// Exceptions are rethrown with the message only.
		/// </summary>
		public void SetDiacriticalMark_Diaeresis(Page.ElementX pElement)
		{
			try
			{
				if (pElement.MergeList.Count == 3)
				{
					Page.ElementX elementX = (Page.ElementX)pElement.MergeList[0];
					Page.ElementX elementX2 = (Page.ElementX)pElement.MergeList[1];
					Page.ElementX elementX3 = (Page.ElementX)pElement.MergeList[2];
					if (pElement.DiacriticalMarkTypeOnTop)
					{
						// The first flagged part in list order; with none flagged there is no mark
						// to type.
						Page.ElementX elementX4;
						if (elementX.DiacriticalMark)
						{
							elementX4 = elementX;
						}
						else if (elementX2.DiacriticalMark)
						{
							elementX4 = elementX2;
						}
						else
						{
							if (!elementX3.DiacriticalMark)
							{
								return;
							}
							elementX4 = elementX3;
						}
						Page.ElementX elementX5;
						// ReferenceEquals keeps the second mark from being the same part as the
						// first, so a single flagged part returns here.
						if (elementX.DiacriticalMark && !ReferenceEquals(elementX, elementX4))
						{
							elementX5 = elementX;
						}
						else if (elementX2.DiacriticalMark && !ReferenceEquals(elementX2, elementX4))
						{
							elementX5 = elementX2;
						}
						else
						{
							if (!elementX3.DiacriticalMark || ReferenceEquals(elementX3, elementX4))
							{
								return;
							}
							elementX5 = elementX3;
						}
						if (!dot_isbottom_good1(elementX4) && !dot_isbottom_good1(elementX5))
						{
							return;
						}
						if (pElement.DiacriticalMarkTypeOnTop)
						{
							pElement.DiacriticalMarkTypeOnTopType = DotType.Diaeresis;
						}
					}
				}
				else if (pElement.MergeList.Count == 2)
				{
					return;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Answers from the shared chars.HoleCount of the whole glyph: true when no hole was
		/// counted.
		/// </summary>
		private bool dot_isbottom_good1(Page.ElementX pElement)
		{
			if (this.chars.HoleCount == 0)
			{
				return true;
			}
			return false;
		}

		private void dot_dis2b(Page.ElementX pElement, Page.ElementX pChar)
		{
		}

		private void dot_dis2le(Page.ElementX pElement, Page.ElementX pChar)
		{
		}

		private void dot_dis2t(Page.ElementX pElement, Page.ElementX pChar)
		{
		}

		private void dot_dis2u(Page.ElementX pElement, Page.ElementX pChar)
		{
		}

		private void dot_dis2spe(Page.ElementX pElement, Page.ElementX pChar)
		{
		}

		/// <summary>
		/// Scores one element. Clears the per-element caches and loads the matrix. Before the loop
		/// it takes the score-independent measures (flanges, half verticals, slope) and
		/// middle_hole. Each pass runs the rule chain, where rules write negative codes into
		/// CodeResult2, and then calls Process. Between passes, ResetErrors lets each network
		/// replace its rejected candidate, so the replacement is checked on the next pass.
		/// Exceptions are rethrown with the message only.
		/// </summary>
		public void Process_Attributes(Page.ElementX pElement, Page.Word pWord, LanguageType pLanguageType)
		{
			bool flag = false;
			// Without clearing these, the cached stems, breaks, holes and corners of the previous
			// element would be reused for this one.
			this.reset_stemfunc1 = false;
			this.reset_holefunc2 = false;
			this.reset_holefunc1 = false;
			this.reset_holefunc4 = false;
			this.reset_dotfunc1 = false;
			this.dotcornfunc = false;
			this.reset_holefunc5 = false;
			this.reset_holefunc3 = false;
			this.reset_holefunc1 = false;
			try
			{
				// Must come before any chars measurement, since every measurement below reads this
				// matrix.
				this.chars.Matrix = this.SegCuts.HashedOriginalMatrix(pElement.HashTableIndex);
				// Taken from the starting scores, before any rule has rejected a candidate.
				this.middle_hole = characteristic_middle_hole(pElement);
				// Measures only when WinnerCount is above 1 at this point; otherwise the element's
				// flange flags stay as they were, and the flange rule later compares against them.
				characteristic_flange_funcb(pElement);
				characteristic_dot_corners(pElement);
				characteristic_get_topleft_slope(pElement);
				// Trace with Iteration 2: passes i = 0 and 1 end with ResetErrors and Process,
				// while pass 2 breaks right after its chain, so its rejections stand without
				// replacement.
				for (int i = 0; i <= this.Iteration; i++)
				{
					// Runs first in each pass, so that for an element not marked Disjoint,
					// disjoint candidates are replaced before the shape rules look at them.
					Disqualify(pElement);
					characteristic_dot_funcb(pElement);
					stroke_diaeresis_check(pElement, pLanguageType);
					characteristic_dot_disjoint_funcb(pElement);
					characteristic_majority_funcb(pElement);
					characteristic_majority_funcc(pElement);
					characteristic_majority_func(pElement);
					characteristic_rule_exception3(pElement);
					// Hole counting must precede the hole rules below and Check_Dot, which read
					// chars.HoleCount; after its first call it returns the cached result.
					flag = holefunc_2holecheck(pElement);
					characteristic_holefunc1_exception1(pElement);
					characteristic_holefunc2_exception2(pElement);
					characteristic_holefunc3_exception3(pElement);
					characteristic_holefunc4_exception4(pElement);
					// The exact hole-count rule applies only when the segmenter enforces space
					// rules; the other hole rules always run.
					if (this.SegCuts.EnforceSpaceRules)
					{
						characteristic_holefunc5_exception5(pElement);
					}
					characteristic_disallow_funcb(pElement);
					characteristic_exception1(pElement);
					characteristic_exception2(pElement);
					Check_Dot(pElement);
					pElement.Process();
					if (i == this.Iteration)
					{
						break;
					}
					flag = ResetErrors(pElement);
					pElement.Process();
					if (flag)
					{
						break;
					}
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Stores the top-left slope on the element; custom rule 2 for special characters rejects
		/// slopes above 0 and up to about 0.27.
		/// </summary>
		private void characteristic_get_topleft_slope(Page.ElementX pElement)
		{
			double slope = 0.0;
			this.chars.Calculate_Slopes(ref slope);
			pElement.TopLeftSlope = slope;
		}

		/// <summary>
		/// True when the set is in use and its current candidate still has a positive score. The
		/// hole rules use it, so a candidate already rejected keeps the code of the rule that
		/// rejected it first.
		/// </summary>
		private bool decide_check_case(CaseType pCaseType, Page.ElementX pElement)
		{
			if (pCaseType == CaseType.UpperCase && !pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0)
			{
				return true;
			}
			if (pCaseType == CaseType.LowerCase && !pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0)
			{
				return true;
			}
			if (pCaseType == CaseType.Numeric && !pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0)
			{
				return true;
			}
			if (pCaseType == CaseType.SpecialCharacters && !pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// For an element not marked Disjoint, upper and lower candidates whose map item is
		/// Disjoint get -2.3 and are replaced at once through ResetErrors and Process. The loop
		/// repeats until neither set holds such a candidate, capped at 20 passes. The cap also ends
		/// it when ResetErrors leaves a set unchanged, as it does for an ignored set. Only the
		/// upper and lower sets are checked here.
		/// </summary>
		public void Disqualify(Page.ElementX pElement)
		{
			if (pElement.Disjoint)
			{
				return;
			}
			int disqualifiedCount = 1;
			int passes = 0;
			while (disqualifiedCount > 0)
			{
				if (passes >= 20)
				{
					return;
				}
				disqualifiedCount = 0;
				if (pElement.UpperItem != null && pElement.UpperItem.Disjoint)
				{
					pElement.UpperCodeResult2 = this.mr2e30;
					disqualifiedCount++;
				}
				if (pElement.LowerItem != null && pElement.LowerItem.Disjoint)
				{
					pElement.LowerCodeResult2 = this.mr2e30;
					disqualifiedCount++;
				}
				if (disqualifiedCount > 0)
				{
					ResetErrors(pElement);
					pElement.Process();
				}
				passes++;
			}
		}

		/// <summary>
		/// Rejects a special-character candidate with -2.11 when its item is one part with a bottom
		/// dot of type Dot but the glyph has holes. It reads chars.HoleCount, so it must run after
		/// holefunc_2holecheck.
		/// </summary>
		public void Check_Dot(Page.ElementX pElement)
		{
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0 && pElement.SpecialItem.Parts == 1 && pElement.SpecialItem.DotConfigurationType == DotType.Dot && pElement.SpecialItem.DotBottom && this.chars.HoleCount > 0)
			{
				pElement.SpecialCodeResult2 = this.mr2e11;
			}
		}

		/// <summary>
		/// Returns true for any element.
		/// </summary>
		public bool Process_Attributes_Required(Page.ElementX pElement)
		{
			return true;
		}

		/// <summary>
		/// Handles each set in use with a negative score, in the order upper, lower, special,
		/// numeric. The rejected code goes to SetException, then GetTargetValue is given the set's
		/// CodeResult by reference and its return becomes the CodeTarget. ToCode gives the new code
		/// and its MapItem is looked up; CodeResult then becomes the working score CodeResult2.
		/// DisqualifyCount counts replacements over all sets. A score of exactly zero is not
		/// replaced. It returns false on every path.
		/// </summary>
		public bool ResetErrors(Page.ElementX pElement)
		{
			int failingCount = 0;
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 < 0.0)
			{
				failingCount++;
			}
			if (!pElement.LowerIgnore && pElement.LowerCodeResult2 < 0.0)
			{
				failingCount++;
			}
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 < 0.0)
			{
				failingCount++;
			}
			if (!pElement.NumericIgnore && pElement.NumericCodeResult2 < 0.0)
			{
				failingCount++;
			}
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 < 0.0)
			{
				failingCount++;
			}
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 < 0.0)
			{
				this.UpperCaseCharacterNetwork.SetException(pElement.UpperCodeValue);
				pElement.UpperCodeTarget = this.UpperCaseCharacterNetwork.GetTargetValue(ref pElement.UpperCodeResult);
				pElement.UpperCodeValue = this.UpperCaseCharacterNetwork.ToCode();
				pElement.UpperItem = this.CharacterSetNetwork.GetMapItem(pElement.UpperCodeValue);
				pElement.UpperCodeResult2 = pElement.UpperCodeResult;
				pElement.DisqualifyCount++;
			}
			if (!pElement.LowerIgnore && pElement.LowerCodeResult2 < 0.0)
			{
				this.LowerCaseCharacterNetwork.SetException(pElement.LowerCodeValue);
				pElement.LowerCodeTarget = this.LowerCaseCharacterNetwork.GetTargetValue(ref pElement.LowerCodeResult);
				pElement.LowerCodeValue = this.LowerCaseCharacterNetwork.ToCode();
				pElement.LowerItem = this.CharacterSetNetwork.GetMapItem(pElement.LowerCodeValue);
				pElement.LowerCodeResult2 = pElement.LowerCodeResult;
				pElement.DisqualifyCount++;
			}
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 < 0.0)
			{
				this.SpecialCharacterNetwork.SetException(pElement.SpecialCodeValue);
				pElement.SpecialCodeTarget = this.SpecialCharacterNetwork.GetTargetValue(ref pElement.SpecialCodeResult);
				pElement.SpecialCodeValue = this.SpecialCharacterNetwork.ToCode();
				pElement.SpecialItem = this.CharacterSetNetwork.GetMapItem(pElement.SpecialCodeValue);
				pElement.SpecialCodeResult2 = pElement.SpecialCodeResult;
				pElement.DisqualifyCount++;
			}
			if (!pElement.NumericIgnore && pElement.NumericCodeResult2 < 0.0)
			{
				this.NumericCharacterNetwork.SetException(pElement.NumericCodeValue);
				pElement.NumericCodeTarget = this.NumericCharacterNetwork.GetTargetValue(ref pElement.NumericCodeResult);
				pElement.NumericCodeValue = this.NumericCharacterNetwork.ToCode();
				pElement.NumericItem = this.CharacterSetNetwork.GetMapItem(pElement.NumericCodeValue);
				pElement.NumericCodeResult2 = pElement.NumericCodeResult;
				pElement.DisqualifyCount++;
			}
			return false;
		}

		/// <summary>
		/// Applies only when WinnerCount is above 1. A live candidate whose item needs a top stem
		/// gets -2.09 when the glyph has none, and one whose item forbids it (StemTopNot) gets -2.4
		/// when the glyph has one. The flag is shared with characteristic_exception2, so one
		/// GetStemTopBottom call serves both stem rules for the element.
		/// </summary>
		private void characteristic_exception1(Page.ElementX pElement)
		{
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			// Measures only if some live candidate carries a top-stem rule; otherwise no check
			// below can fire, so stem_top is not needed yet.
			if (((!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0 && (pElement.UpperItem.StemTop || pElement.UpperItem.StemTopNot)) || (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0 && (pElement.LowerItem.StemTop || pElement.LowerItem.StemTopNot)) || (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.StemTop || pElement.SpecialItem.StemTopNot)) || (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0 && (pElement.NumericItem.StemTop || pElement.NumericItem.StemTopNot))) && !this.reset_stemfunc1)
			{
				this.chars.GetStemTopBottom(ref this.stem_top, ref this.stem_bottom);
				this.reset_stemfunc1 = true;
			}
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0)
			{
				if (pElement.UpperItem.StemTop && !this.stem_top)
				{
					pElement.UpperCodeResult2 = this.mr2e9;
				}
				else if (pElement.UpperItem.StemTopNot && this.stem_top)
				{
					pElement.UpperCodeResult2 = this.mr2e40;
				}
			}
			if (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0)
			{
				if (pElement.LowerItem.StemTop && !this.stem_top)
				{
					pElement.LowerCodeResult2 = this.mr2e9;
				}
				else if (pElement.LowerItem.StemTopNot && this.stem_top)
				{
					pElement.LowerCodeResult2 = this.mr2e40;
				}
			}
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0)
			{
				if (pElement.SpecialItem.StemTop && !this.stem_top)
				{
					pElement.SpecialCodeResult2 = this.mr2e9;
				}
				else if (pElement.SpecialItem.StemTopNot && this.stem_top)
				{
					pElement.SpecialCodeResult2 = this.mr2e40;
				}
			}
			if (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0)
			{
				if (pElement.NumericItem.StemTop && !this.stem_top)
				{
					pElement.NumericCodeResult2 = this.mr2e9;
				}
				else if (pElement.NumericItem.StemTopNot && this.stem_top)
				{
					pElement.NumericCodeResult2 = this.mr2e40;
				}
			}
			pElement.Process();
		}

		/// <summary>
		/// Bottom-stem counterpart of characteristic_exception1: a required bottom stem that is
		/// missing gives -2.1, and a forbidden one that is present gives -2.2. It uses the same
		/// lazy, shared measurement.
		/// </summary>
		private void characteristic_exception2(Page.ElementX pElement)
		{
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			if (((!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0 && (pElement.UpperItem.StemBottom || pElement.UpperItem.StemBottomNot)) || (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0 && (pElement.LowerItem.StemBottom || pElement.LowerItem.StemBottomNot)) || (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.StemBottom || pElement.SpecialItem.StemBottomNot)) || (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0 && (pElement.NumericItem.StemBottom || pElement.NumericItem.StemBottomNot))) && !this.reset_stemfunc1)
			{
				this.chars.GetStemTopBottom(ref this.stem_top, ref this.stem_bottom);
				this.reset_stemfunc1 = true;
			}
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0)
			{
				if (pElement.UpperItem.StemBottom && !this.stem_bottom)
				{
					pElement.UpperCodeResult2 = this.mr2e10;
				}
				else if (pElement.UpperItem.StemBottomNot && this.stem_bottom)
				{
					pElement.UpperCodeResult2 = this.mr2e20;
				}
			}
			if (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0)
			{
				if (pElement.LowerItem.StemBottom && !this.stem_bottom)
				{
					pElement.LowerCodeResult2 = this.mr2e10;
				}
				else if (pElement.LowerItem.StemBottomNot && this.stem_bottom)
				{
					pElement.LowerCodeResult2 = this.mr2e20;
				}
			}
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0)
			{
				if (pElement.SpecialItem.StemBottom && !this.stem_bottom)
				{
					pElement.SpecialCodeResult2 = this.mr2e10;
				}
				else if (pElement.SpecialItem.StemBottomNot && this.stem_bottom)
				{
					pElement.SpecialCodeResult2 = this.mr2e20;
				}
			}
			if (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0)
			{
				if (pElement.NumericItem.StemBottom && !this.stem_bottom)
				{
					pElement.NumericCodeResult2 = this.mr2e10;
				}
				else if (pElement.NumericItem.StemBottomNot && this.stem_bottom)
				{
					pElement.NumericCodeResult2 = this.mr2e20;
				}
			}
			pElement.Process();
		}

		/// <summary>
		/// Scans the four corner flanges once per element and marks each one found on the element;
		/// this method only sets these flags and never clears them. It is skipped when WinnerCount
		/// is 1 or less, and since it runs before the loop it sees the starting candidates only.
		/// </summary>
		private void characteristic_flange_funcb(Page.ElementX pElement)
		{
			if (pElement.WinnerCount() <= 1 || this.dotcornfunc)
			{
				return;
			}
			this.dotcornfunc = true;
			if (this.chars.GetFlangeTopLeft())
			{
				pElement.FlangeTopLeft = true;
			}
			if (this.chars.GetFlangeTopRight())
			{
				pElement.FlangeTopRight = true;
			}
			if (this.chars.GetFlangeBottomLeft())
			{
				pElement.FlangeBottomLeft = true;
			}
			if (this.chars.GetFlangeBottomRight())
			{
				pElement.FlangeBottomRight = true;
			}
		}

		/// <summary>
		/// A live candidate whose item requires a flange the glyph lacks gets -2.12; see
		/// process_attribute_required.
		/// </summary>
		private void characteristic_disallow_funcb(Page.ElementX pElement)
		{
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0 && !process_attribute_required(pElement.UpperItem, pElement))
			{
				pElement.UpperCodeResult2 = this.mr2e12;
			}
			if (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0 && !process_attribute_required(pElement.LowerItem, pElement))
			{
				pElement.LowerCodeResult2 = this.mr2e12;
			}
			if (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0 && !process_attribute_required(pElement.NumericItem, pElement))
			{
				pElement.NumericCodeResult2 = this.mr2e12;
			}
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0 && !process_attribute_required(pElement.SpecialItem, pElement))
			{
				pElement.SpecialCodeResult2 = this.mr2e12;
			}
			pElement.Process();
		}

		/// <summary>
		/// Fails only on a flange the item requires and the element lacks; extra flanges on the
		/// element are ignored. An item needing top-left and bottom-right, against an element with
		/// only top-left, returns false at the bottom-right test.
		/// </summary>
		private bool process_attribute_required(MapItem pMapItem, Page.ElementX pElement)
		{
			if (pMapItem.FlangeTopLeft && !pElement.FlangeTopLeft)
			{
				return false;
			}
			if (pMapItem.FlangeTopRight && !pElement.FlangeTopRight)
			{
				return false;
			}
			if (pMapItem.FlangeBottomLeft && !pElement.FlangeBottomLeft)
			{
				return false;
			}
			if (pMapItem.FlangeBottomRight && !pElement.FlangeBottomRight)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Counts the glyph's holes once per element; later calls return true at once. Whether
		/// characteristic_middle_hole holds for the current scores picks the argument to
		/// CalculateHoles. A hole whose Count is positive but under SegCuts.MinimumSpace is
		/// dropped: with MinimumSpace 4, a Count of 3 becomes 0. HoleCount becomes 1 when Hole1
		/// survives and 2 whenever Hole2 survives, even if Hole1 was dropped.
		/// </summary>
		private bool holefunc_2holecheck(Page.ElementX pElement)
		{
			bool pNotFound = false;
			bool bottom = true;
			if (this.reset_holefunc3)
			{
				return true;
			}
			if (!characteristic_middle_hole(pElement))
			{
				bottom = false;
			}
			else
			{
				bottom = true;
			}
			this.chars.CalculateHoles(bottom);
			if (this.chars.Hole2.Count > 0 && this.chars.Hole2.Count < this.SegCuts.MinimumSpace)
			{
				this.chars.Hole2.Count = 0;
			}
			if (this.chars.Hole1.Count > 0 && this.chars.Hole1.Count < this.SegCuts.MinimumSpace)
			{
				this.chars.Hole1.Count = 0;
			}
			if (this.chars.Hole1.Count > 0)
			{
				this.chars.HoleCount = 1;
			}
			if (this.chars.Hole2.Count > 0)
			{
				this.chars.HoleCount = 2;
			}
			this.reset_holefunc3 = true;
			return pNotFound;
		}

		/// <summary>
		/// Returns false when WinnerCount is exactly 1, or when the set whose item matches the
		/// element's CodeValue is near certain and every other set scores below 0.2, negative codes
		/// included. The threshold is 0.999 for upper and 0.99999 for the others. Only the first
		/// set, in the order upper, lower, numeric, special, whose item matches CodeValue is
		/// tested. An upper match at 0.9995 with the rest at 0.1 gives false, while 0.99 gives true
		/// without trying the other sets.
		/// </summary>
		private bool characteristic_middle_hole(Page.ElementX pElement)
		{
			int winnerCount = pElement.WinnerCount();
			if (winnerCount == 1)
			{
				return false;
			}
			if (pElement.CodeValue == pElement.UpperItem.CodeValue)
			{
				if (pElement.UpperCodeResult2 > 0.999 && pElement.LowerCodeResult2 < 0.2 && pElement.NumericCodeResult2 < 0.2 && pElement.SpecialCodeResult2 < 0.2)
				{
					return false;
				}
			}
			else if (pElement.CodeValue == pElement.LowerItem.CodeValue)
			{
				if (pElement.LowerCodeResult2 > 0.99999 && pElement.UpperCodeResult2 < 0.2 && pElement.NumericCodeResult2 < 0.2 && pElement.SpecialCodeResult2 < 0.2)
				{
					return false;
				}
			}
			else if (pElement.CodeValue == pElement.NumericItem.CodeValue)
			{
				if (pElement.NumericCodeResult2 > 0.99999 && pElement.LowerCodeResult2 < 0.2 && pElement.UpperCodeResult2 < 0.2 && pElement.SpecialCodeResult2 < 0.2)
				{
					return false;
				}
			}
			else if (pElement.CodeValue == pElement.SpecialItem.CodeValue && pElement.SpecialCodeResult2 > 0.99999 && pElement.LowerCodeResult2 < 0.2 && pElement.NumericCodeResult2 < 0.2 && pElement.UpperCodeResult2 < 0.2)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// All hole rules share one code, -2.96, so that score shows a hole rule fired but not
		/// which one. This rule rejects a two-hole candidate when fewer than two holes were
		/// counted.
		/// </summary>
		private void characteristic_holefunc1_exception1(Page.ElementX pElement)
		{
			if (decide_check_case(CaseType.UpperCase, pElement) && pElement.UpperItem.Holes == 2 && this.chars.HoleCount < 2)
			{
				pElement.UpperCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.LowerCase, pElement) && pElement.LowerItem.Holes == 2 && this.chars.HoleCount < 2)
			{
				pElement.LowerCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.Numeric, pElement) && pElement.NumericItem.Holes == 2 && this.chars.HoleCount < 2)
			{
				pElement.NumericCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.SpecialCharacters, pElement) && pElement.SpecialItem.Holes == 2 && this.chars.HoleCount < 2)
			{
				pElement.SpecialCodeResult2 = this.mr2e96;
			}
		}

		/// <summary>
		/// Rejects a one-hole candidate when the glyph has no hole; a glyph with two holes passes
		/// here.
		/// </summary>
		private void characteristic_holefunc2_exception2(Page.ElementX pElement)
		{
			if (decide_check_case(CaseType.UpperCase, pElement) && pElement.UpperItem.Holes == 1 && this.chars.HoleCount == 0)
			{
				pElement.UpperCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.LowerCase, pElement) && pElement.LowerItem.Holes == 1 && this.chars.HoleCount == 0)
			{
				pElement.LowerCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.Numeric, pElement) && pElement.NumericItem.Holes == 1 && this.chars.HoleCount == 0)
			{
				pElement.NumericCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.SpecialCharacters, pElement) && pElement.SpecialItem.Holes == 1 && this.chars.HoleCount == 0)
			{
				pElement.SpecialCodeResult2 = this.mr2e96;
			}
		}

		/// <summary>
		/// Only for items whose CustomRuleType or CustomRuleType2 is EnforceHoleOrientation. Each
		/// hole position the item names (middle, then top, then bottom) must be reported for Hole1.
		/// A candidate rejected by an earlier position check is skipped by the later ones, since
		/// decide_check_case needs a positive score.
		/// </summary>
		private void characteristic_holefunc3_exception3(Page.ElementX pElement)
		{
			if (decide_check_case(CaseType.UpperCase, pElement) && pElement.UpperItem.HoleMiddle && (pElement.UpperItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.UpperItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Middle)
			{
				pElement.UpperCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.LowerCase, pElement) && pElement.LowerItem.HoleMiddle && (pElement.LowerItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.LowerItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Middle)
			{
				pElement.LowerCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.Numeric, pElement) && pElement.NumericItem.HoleMiddle && (pElement.NumericItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.NumericItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Middle)
			{
				pElement.NumericCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.SpecialCharacters, pElement) && pElement.SpecialItem.HoleMiddle && (pElement.SpecialItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.SpecialItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Middle)
			{
				pElement.SpecialCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.UpperCase, pElement) && pElement.UpperItem.HoleTop && (pElement.UpperItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.UpperItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Top)
			{
				pElement.UpperCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.LowerCase, pElement) && pElement.LowerItem.HoleTop && (pElement.LowerItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.LowerItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Top)
			{
				pElement.LowerCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.Numeric, pElement) && pElement.NumericItem.HoleTop && (pElement.NumericItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.NumericItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Top)
			{
				pElement.NumericCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.SpecialCharacters, pElement) && pElement.SpecialItem.HoleTop && (pElement.SpecialItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.SpecialItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Top)
			{
				pElement.SpecialCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.UpperCase, pElement) && pElement.UpperItem.HoleBottom && (pElement.UpperItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.UpperItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Bottom)
			{
				pElement.UpperCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.LowerCase, pElement) && pElement.LowerItem.HoleBottom && (pElement.LowerItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.LowerItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Bottom)
			{
				pElement.LowerCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.Numeric, pElement) && pElement.NumericItem.HoleBottom && (pElement.NumericItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.NumericItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Bottom)
			{
				pElement.NumericCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.SpecialCharacters, pElement) && pElement.SpecialItem.HoleBottom && (pElement.SpecialItem.CustomRuleType == RuleType.EnforceHoleOrientation || pElement.SpecialItem.CustomRuleType2 == RuleType.EnforceHoleOrientation) && !this.chars.Hole1.Bottom)
			{
				pElement.SpecialCodeResult2 = this.mr2e96;
			}
		}

		/// <summary>
		/// Runs only when middle_hole was true before the loop. It rejects a candidate whose item
		/// has no holes and names no hole position when the glyph has at least one hole.
		/// </summary>
		private void characteristic_holefunc4_exception4(Page.ElementX pElement)
		{
			if (!this.middle_hole)
			{
				return;
			}
			if (decide_check_case(CaseType.UpperCase, pElement) && !pElement.UpperItem.HoleTop && !pElement.UpperItem.HoleMiddle && !pElement.UpperItem.HoleBottom && pElement.UpperItem.Holes == 0 && this.chars.HoleCount > 0)
			{
				pElement.UpperCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.LowerCase, pElement) && !pElement.LowerItem.HoleTop && !pElement.LowerItem.HoleMiddle && !pElement.LowerItem.HoleBottom && pElement.LowerItem.Holes == 0 && this.chars.HoleCount > 0)
			{
				pElement.LowerCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.Numeric, pElement) && !pElement.NumericItem.HoleTop && !pElement.NumericItem.HoleMiddle && !pElement.NumericItem.HoleBottom && pElement.NumericItem.Holes == 0 && this.chars.HoleCount > 0)
			{
				pElement.NumericCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.SpecialCharacters, pElement) && !pElement.SpecialItem.HoleTop && !pElement.SpecialItem.HoleMiddle && !pElement.SpecialItem.HoleBottom && pElement.SpecialItem.Holes == 0 && this.chars.HoleCount > 0)
			{
				pElement.SpecialCodeResult2 = this.mr2e96;
			}
		}

		/// <summary>
		/// Strictest hole rule: the item's hole count must equal the glyph's exactly. An item with
		/// 1 hole on a glyph with 2 passes the first two hole rules but fails here.
		/// </summary>
		private void characteristic_holefunc5_exception5(Page.ElementX pElement)
		{
			if (decide_check_case(CaseType.UpperCase, pElement) && pElement.UpperItem.Holes != this.chars.HoleCount)
			{
				pElement.UpperCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.LowerCase, pElement) && pElement.LowerItem.Holes != this.chars.HoleCount)
			{
				pElement.LowerCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.Numeric, pElement) && pElement.NumericItem.Holes != this.chars.HoleCount)
			{
				pElement.NumericCodeResult2 = this.mr2e96;
			}
			if (decide_check_case(CaseType.SpecialCharacters, pElement) && pElement.SpecialItem.Holes != this.chars.HoleCount)
			{
				pElement.SpecialCodeResult2 = this.mr2e96;
			}
		}

		/// <summary>
		/// Applies the numbered custom rules held in CustomRule or CustomRule2 of each live
		/// candidate's item; a number not listed for a set has no effect there. Upper uses rules 5,
		/// 6, 7, 8, 11 and 12, and lower uses 4, 7, 8, 11 and 12. Numeric uses 7, 8, 11 and 12, and
		/// special uses 1, 2, 5, 6, 7, 8, 11 and 12. Each test repeats the score check, so the
		/// first rule to fire keeps its code.
		/// </summary>
		private void characteristic_rule_exception3(Page.ElementX pElement)
		{
			bool patternMatches = false;
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			// Integer division: a matrix 23 wide gives a corner tolerance of 4, and one narrower
			// than 5 gives 0.
			int cornerTolerance = this.chars.Matrix.Width / 5;
			// The small tolerance drops from 3 to 1 for glyphs 12 or fewer pixels high.
			int smallTolerance = 3;
			if (this.chars.Height <= 12)
			{
				smallTolerance = 1;
			}
			// The four corners are measured once per element, on the first pass that gets past the
			// WinnerCount test.
			if (!this.reset_holefunc5)
			{
				this.corner_ul = this.chars.GetUpperLeftCorner();
				this.corner_lr = this.chars.GetLowerRightCorner();
				this.corner_ur = this.chars.GetUpperRightCorner();
				this.corner_ll = this.chars.GetLowerLeftCorner();
				this.reset_holefunc5 = true;
			}
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0)
			{
				// Rule 5 fires when the upper-right measure exceeds the tolerance: with tolerance
				// 4, a value of 5 gives -2.08. Rule 6 is the same test on lower-left and gives
				// -2.93. Rules 7 and 8 fire on an upper-right or upper-left of zero, and rules 11
				// and 12 on a top or bottom half vertical.
				if (pElement.UpperCodeResult2 > 0.0 && (pElement.UpperItem.CustomRule == 5 || pElement.UpperItem.CustomRule2 == 5) && this.corner_ur > cornerTolerance)
				{
					pElement.UpperCodeResult2 = this.mr2e8;
				}
				if (pElement.UpperCodeResult2 > 0.0 && (pElement.UpperItem.CustomRule == 6 || pElement.UpperItem.CustomRule2 == 6) && this.corner_ll > cornerTolerance)
				{
					pElement.UpperCodeResult2 = this.mr2e93;
				}
				if (pElement.UpperCodeResult2 > 0.0 && (pElement.UpperItem.CustomRule == 7 || pElement.UpperItem.CustomRule2 == 7) && this.corner_ur == 0)
				{
					pElement.UpperCodeResult2 = this.mr2e92a;
				}
				if (pElement.UpperCodeResult2 > 0.0 && (pElement.UpperItem.CustomRule == 8 || pElement.UpperItem.CustomRule2 == 8) && this.corner_ul == 0)
				{
					pElement.UpperCodeResult2 = this.mr2e94;
				}
				if (pElement.UpperCodeResult2 > 0.0 && (pElement.UpperItem.CustomRule == 11 || pElement.UpperItem.CustomRule2 == 11) && this.top_vertical)
				{
					pElement.UpperCodeResult2 = this.mr2e99;
				}
				if (pElement.UpperCodeResult2 > 0.0 && (pElement.UpperItem.CustomRule == 12 || pElement.UpperItem.CustomRule2 == 12) && this.bottom_vertical)
				{
					pElement.UpperCodeResult2 = this.mr2e13;
				}
			}
			if (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0)
			{
				// Lowercase rule 4 defers to characteristic_rule_check_lrg1 and gives -2.0 when
				// that returns false.
				if (pElement.LowerItem.CustomRule == 4 || pElement.LowerItem.CustomRule2 == 4)
				{
					patternMatches = characteristic_rule_check_lrg1(pElement);
					if (!patternMatches)
					{
						pElement.LowerCodeResult2 = this.mr2e0;
					}
				}
				if (pElement.LowerCodeResult2 > 0.0 && (pElement.LowerItem.CustomRule == 7 || pElement.LowerItem.CustomRule2 == 7) && this.corner_ur == 0)
				{
					pElement.LowerCodeResult2 = this.mr2e92a;
				}
				if (pElement.LowerCodeResult2 > 0.0 && (pElement.LowerItem.CustomRule == 8 || pElement.LowerItem.CustomRule2 == 8) && this.corner_ul == 0)
				{
					pElement.LowerCodeResult2 = this.mr2e94;
				}
				if (pElement.LowerCodeResult2 > 0.0 && (pElement.LowerItem.CustomRule == 11 || pElement.LowerItem.CustomRule2 == 11) && this.top_vertical)
				{
					pElement.LowerCodeResult2 = this.mr2e99;
				}
				if (pElement.LowerCodeResult2 > 0.0 && (pElement.LowerItem.CustomRule == 12 || pElement.LowerItem.CustomRule2 == 12) && this.bottom_vertical)
				{
					pElement.LowerCodeResult2 = this.mr2e13;
				}
			}
			if (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0)
			{
				if (pElement.NumericCodeResult2 > 0.0 && (pElement.NumericItem.CustomRule == 7 || pElement.NumericItem.CustomRule2 == 7) && this.corner_ur == 0)
				{
					pElement.NumericCodeResult2 = this.mr2e92a;
				}
				if (pElement.NumericCodeResult2 > 0.0 && (pElement.NumericItem.CustomRule == 8 || pElement.NumericItem.CustomRule2 == 8) && this.corner_ul == 0)
				{
					pElement.NumericCodeResult2 = this.mr2e94;
				}
				if (pElement.NumericCodeResult2 > 0.0 && (pElement.NumericItem.CustomRule == 11 || pElement.NumericItem.CustomRule2 == 11) && this.top_vertical)
				{
					pElement.NumericCodeResult2 = this.mr2e99;
				}
				if (pElement.NumericCodeResult2 > 0.0 && (pElement.NumericItem.CustomRule == 12 || pElement.NumericItem.CustomRule2 == 12) && this.bottom_vertical)
				{
					pElement.NumericCodeResult2 = this.mr2e13;
				}
			}
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0)
			{
				// Special rule 1 fires when upper-right or lower-left is within the small
				// tolerance: with tolerance 3, an upper-right of 2 gives -2.02.
				if (pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.CustomRule == 1 || pElement.SpecialItem.CustomRule2 == 1) && (this.corner_ur <= smallTolerance || this.corner_ll <= smallTolerance))
				{
					pElement.SpecialCodeResult2 = this.mr2e2;
				}
				// Special rule 2 gives -2.03 on a small upper-left or lower-right, or on a
				// positive top-left slope of at most about 0.27; a slope of zero or below never
				// triggers it.
				if (pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.CustomRule == 2 || pElement.SpecialItem.CustomRule2 == 2) && (this.corner_ul <= smallTolerance || this.corner_lr <= smallTolerance || (pElement.TopLeftSlope > 0.0 && pElement.TopLeftSlope <= 0.27000001072883606)))
				{
					pElement.SpecialCodeResult2 = this.mr2e3;
				}
				if (pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.CustomRule == 5 || pElement.SpecialItem.CustomRule2 == 5) && this.corner_ur > cornerTolerance)
				{
					pElement.SpecialCodeResult2 = this.mr2e8;
				}
				if (pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.CustomRule == 6 || pElement.SpecialItem.CustomRule2 == 6) && this.corner_ll > cornerTolerance)
				{
					pElement.SpecialCodeResult2 = this.mr2e93;
				}
				if (pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.CustomRule == 7 || pElement.SpecialItem.CustomRule2 == 7) && this.corner_ur == 0)
				{
					pElement.SpecialCodeResult2 = this.mr2e92a;
				}
				if (pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.CustomRule == 8 || pElement.SpecialItem.CustomRule2 == 8) && this.corner_ul == 0)
				{
					pElement.SpecialCodeResult2 = this.mr2e94;
				}
				if (pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.CustomRule == 11 || pElement.SpecialItem.CustomRule2 == 11) && this.top_vertical)
				{
					pElement.SpecialCodeResult2 = this.mr2e99;
				}
				if (pElement.SpecialCodeResult2 > 0.0 && (pElement.SpecialItem.CustomRule == 12 || pElement.SpecialItem.CustomRule2 == 12) && this.bottom_vertical)
				{
					pElement.SpecialCodeResult2 = this.mr2e13;
				}
			}
			pElement.Process();
		}

		/// <summary>
		/// Stores the half-vertical results in fields, for rules 11 and 12, and on the element; it
		/// runs once, before the loop.
		/// </summary>
		private void characteristic_dot_corners(Page.ElementX pElement)
		{
			this.chars.GetHalfVerticals(ref this.top_vertical, ref this.bottom_vertical);
			pElement.TopVertical = this.top_vertical;
			pElement.BottomVertical = this.bottom_vertical;
		}

		/// <summary>
		/// Holes are computed first (cached after the first call), and vertical breaks are shared
		/// with characteristic_majority_funcc through reset_holefunc1. A glyph with no hole fails.
		/// One with exactly 2 vertical breaks passes when chars reports a middle hole, and one with
		/// more than 2 when it reports a bottom hole. For example, 3 breaks with only a middle hole
		/// gives false.
		/// </summary>
		private bool characteristic_rule_check_lrg1(Page.ElementX pElement)
		{
			holefunc_2holecheck(pElement);
			if (!this.reset_holefunc1)
			{
				this.breakcounty = this.chars.GetVerticalBreaks();
				this.reset_holefunc1 = true;
			}
			if (this.chars.HoleCount == 0)
			{
				return false;
			}
			if (this.breakcounty == 2 && this.chars.HoleMiddle)
			{
				return true;
			}
			if (this.breakcounty > 2 && this.chars.HoleBottom)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs once per element. It needs a disjoint element with a valid part count, at least two
		/// parts, WinnerCount above 1, and more than just the numeric set in use. The mark is the
		/// first of parts 0 and 1 flagged DiacriticalMark; a third part is not searched. The early
		/// returns leave reset_dotfunc1 false, so a later pass tries again once scores have
		/// changed.
		/// </summary>
		private void stroke_diaeresis_check(Page.ElementX pElement, LanguageType pLanguageType)
		{
			if (this.reset_dotfunc1)
			{
				return;
			}
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			// True only when numeric is the sole set in use.
			if (pElement.UpperIgnore && pElement.LowerIgnore && pElement.SpecialIgnore && !pElement.NumericIgnore)
			{
				return;
			}
			if (!pElement.Disjoint || pElement.InvalidDisjointConfiguration)
			{
				return;
			}
			if (pElement.MergeList.Count < 2)
			{
				return;
			}
			Page.ElementX elementX = (Page.ElementX)pElement.MergeList[0];
			Page.ElementX elementX2 = (Page.ElementX)pElement.MergeList[1];
			Page.ElementX elementX3;
			if (elementX.DiacriticalMark)
			{
				elementX3 = elementX;
			}
			else
			{
				if (!elementX2.DiacriticalMark)
				{
					return;
				}
				elementX3 = elementX2;
			}
			// Dot reflects the glyph's hole count through dot_isbottom_good1: true when it has no
			// holes.
			pElement.Dot = dot_isbottom_good1(elementX3);
			LanguageType language = pLanguageType;
			// Spanish, French, German and Swedish go on to type a diaeresis, while Italian and
			// English do not. Any other language matches no case and only gets the flag set below.
			switch (language)
			{
			case LanguageType.Spanish:
				dot_dis2le(pElement, elementX3);
				dot_dis2spe(pElement, elementX3);
				SetDiacriticalMark_Diaeresis(pElement);
				break;
			case LanguageType.Italian:
				dot_dis2le(pElement, elementX3);
				dot_dis2b(pElement, elementX3);
				break;
			case LanguageType.French:
				dot_dis2le(pElement, elementX3);
				dot_dis2b(pElement, elementX3);
				dot_dis2t(pElement, elementX3);
				SetDiacriticalMark_Diaeresis(pElement);
				break;
			case LanguageType.German:
				dot_dis2le(pElement, elementX3);
				dot_dis2b(pElement, elementX3);
				dot_dis2t(pElement, elementX3);
				SetDiacriticalMark_Diaeresis(pElement);
				break;
			case LanguageType.Swedish:
				dot_dis2le(pElement, elementX3);
				dot_dis2b(pElement, elementX3);
				dot_dis2u(pElement, elementX3);
				SetDiacriticalMark_Diaeresis(pElement);
				break;
			case LanguageType.English:
				break;
			}
			this.reset_dotfunc1 = true;
		}

		/// <summary>
		/// For merged elements only. A disjoint candidate whose dot sits only on top gets -2.21
		/// when the element's mark is below, and one whose dot sits only at the bottom gets it when
		/// the mark is above. A candidate with dots at both ends, or none, is never rejected here.
		/// </summary>
		private void characteristic_dot_disjoint_exception1(Page.ElementX pElement)
		{
			if (pElement.MergeStatus != Page.Element_Merge_Status.Merged)
			{
				return;
			}
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0 && pElement.UpperItem.Disjoint && pElement.UpperItem.DotTop && !pElement.UpperItem.DotBottom && pElement.DiacriticalMarkTypeOnBottom)
			{
				pElement.UpperCodeResult2 = this.mr2e21;
			}
			if (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0 && pElement.LowerItem.Disjoint && pElement.LowerItem.DotTop && !pElement.LowerItem.DotBottom && pElement.DiacriticalMarkTypeOnBottom)
			{
				pElement.LowerCodeResult2 = this.mr2e21;
			}
			if (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0 && pElement.NumericItem.Disjoint && pElement.NumericItem.DotTop && !pElement.NumericItem.DotBottom && pElement.DiacriticalMarkTypeOnBottom)
			{
				pElement.NumericCodeResult2 = this.mr2e21;
			}
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0 && pElement.SpecialItem.Disjoint && pElement.SpecialItem.DotTop && !pElement.SpecialItem.DotBottom && pElement.DiacriticalMarkTypeOnBottom)
			{
				pElement.SpecialCodeResult2 = this.mr2e21;
			}
			if (!pElement.UpperIgnore && pElement.UpperCodeResult2 > 0.0 && pElement.UpperItem.Disjoint && !pElement.UpperItem.DotTop && pElement.UpperItem.DotBottom && pElement.DiacriticalMarkTypeOnTop)
			{
				pElement.UpperCodeResult2 = this.mr2e21;
			}
			if (!pElement.LowerIgnore && pElement.LowerCodeResult2 > 0.0 && pElement.LowerItem.Disjoint && !pElement.LowerItem.DotTop && pElement.LowerItem.DotBottom && pElement.DiacriticalMarkTypeOnTop)
			{
				pElement.LowerCodeResult2 = this.mr2e21;
			}
			if (!pElement.NumericIgnore && pElement.NumericCodeResult2 > 0.0 && pElement.NumericItem.Disjoint && !pElement.NumericItem.DotTop && pElement.NumericItem.DotBottom && pElement.DiacriticalMarkTypeOnTop)
			{
				pElement.NumericCodeResult2 = this.mr2e21;
			}
			if (!pElement.SpecialIgnore && pElement.SpecialCodeResult2 > 0.0 && pElement.SpecialItem.Disjoint && !pElement.SpecialItem.DotTop && pElement.SpecialItem.DotBottom && pElement.DiacriticalMarkTypeOnTop)
			{
				pElement.SpecialCodeResult2 = this.mr2e21;
			}
		}

		private void characteristic_dot_disjoint_funcb(Page.ElementX pElement)
		{
			characteristic_dot_disjoint_exception1(pElement);
			pElement.Process();
		}

		/// <summary>
		/// Rejects by part structure and writes over any earlier code, since no score test is made.
		/// A Normal element rejects candidates whose item is disjoint with -2.98, and a Merged
		/// element rejects those that are not with -2.5. Only the Merged path calls Process here;
		/// Normal-path changes are picked up by the Process in characteristic_dot_disjoint_funcb,
		/// which runs next.
		/// </summary>
		private void characteristic_dot_funcb(Page.ElementX pElement)
		{
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			if (pElement.MergeStatus == Page.Element_Merge_Status.Normal)
			{
				if (!pElement.UpperIgnore && pElement.UpperItem.Disjoint)
				{
					pElement.UpperCodeResult2 = this.mr2e98;
				}
				if (!pElement.LowerIgnore && pElement.LowerItem.Disjoint)
				{
					pElement.LowerCodeResult2 = this.mr2e98;
				}
				if (!pElement.NumericIgnore && pElement.NumericItem.Disjoint)
				{
					pElement.NumericCodeResult2 = this.mr2e98;
				}
				if (!pElement.SpecialIgnore && pElement.SpecialItem.Disjoint)
				{
					pElement.SpecialCodeResult2 = this.mr2e98;
				}
			}
			if (pElement.MergeStatus != Page.Element_Merge_Status.Merged)
			{
				return;
			}
			if (!pElement.UpperIgnore && !pElement.UpperItem.Disjoint)
			{
				pElement.UpperCodeResult2 = this.mr2e50;
			}
			if (!pElement.LowerIgnore && !pElement.LowerItem.Disjoint)
			{
				pElement.LowerCodeResult2 = this.mr2e50;
			}
			if (!pElement.NumericIgnore && !pElement.NumericItem.Disjoint)
			{
				pElement.NumericCodeResult2 = this.mr2e50;
			}
			if (!pElement.SpecialIgnore && !pElement.SpecialItem.Disjoint)
			{
				pElement.SpecialCodeResult2 = this.mr2e50;
			}
			pElement.Process();
		}

		/// <summary>
		/// Horizontal breaks are counted once per element. An item's MinHorizontalBreaks of 0 means
		/// no demand; otherwise the glyph needs at least that many, so an item asking for 3 on a
		/// glyph with 2 gets -2.51. No score test is made, so an earlier code is overwritten.
		/// </summary>
		private void characteristic_majority_funcb(Page.ElementX pElement)
		{
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			if (!this.reset_holefunc2)
			{
				this.breakcountx = this.chars.GetHorizontalBreaks();
				this.reset_holefunc2 = true;
			}
			if (!pElement.UpperIgnore && pElement.UpperItem.MinHorizontalBreaks > 0 && pElement.UpperItem.MinHorizontalBreaks > this.breakcountx)
			{
				pElement.UpperCodeResult2 = this.mr2e51;
			}
			if (!pElement.LowerIgnore && pElement.LowerItem.MinHorizontalBreaks > 0 && pElement.LowerItem.MinHorizontalBreaks > this.breakcountx)
			{
				pElement.LowerCodeResult2 = this.mr2e51;
			}
			if (!pElement.NumericIgnore && pElement.NumericItem.MinHorizontalBreaks > 0 && pElement.NumericItem.MinHorizontalBreaks > this.breakcountx)
			{
				pElement.NumericCodeResult2 = this.mr2e51;
			}
			if (!pElement.SpecialIgnore && pElement.SpecialItem.MinHorizontalBreaks > 0 && pElement.SpecialItem.MinHorizontalBreaks > this.breakcountx)
			{
				pElement.SpecialCodeResult2 = this.mr2e51;
			}
			pElement.Process();
		}

		/// <summary>
		/// Vertical counterpart of characteristic_majority_funcb, with the same code -2.51, so that
		/// code alone does not tell the two rules apart. The count is shared with
		/// characteristic_rule_check_lrg1.
		/// </summary>
		private void characteristic_majority_funcc(Page.ElementX pElement)
		{
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			if (!this.reset_holefunc1)
			{
				this.breakcounty = this.chars.GetVerticalBreaks();
				this.reset_holefunc1 = true;
			}
			if (!pElement.UpperIgnore && pElement.UpperItem.MinVerticalBreaks > 0 && pElement.UpperItem.MinVerticalBreaks > this.breakcounty)
			{
				pElement.UpperCodeResult2 = this.mr2e51;
			}
			if (!pElement.LowerIgnore && pElement.LowerItem.MinVerticalBreaks > 0 && pElement.LowerItem.MinVerticalBreaks > this.breakcounty)
			{
				pElement.LowerCodeResult2 = this.mr2e51;
			}
			if (!pElement.NumericIgnore && pElement.NumericItem.MinVerticalBreaks > 0 && pElement.NumericItem.MinVerticalBreaks > this.breakcounty)
			{
				pElement.NumericCodeResult2 = this.mr2e51;
			}
			if (!pElement.SpecialIgnore && pElement.SpecialItem.MinVerticalBreaks > 0 && pElement.SpecialItem.MinVerticalBreaks > this.breakcounty)
			{
				pElement.SpecialCodeResult2 = this.mr2e51;
			}
			pElement.Process();
		}

		/// <summary>
		/// When the glyph shows a horizontal line, every candidate in use whose item has no
		/// HorizontalLine is rejected, upper with -4.2 and the others with -4.1. A glyph without a
		/// line rejects nothing here, even for items that expect one.
		/// </summary>
		private void characteristic_majority_func(Page.ElementX pElement)
		{
			if (pElement.WinnerCount() <= 1)
			{
				return;
			}
			if (!this.reset_holefunc4)
			{
				this.horiz_funcc = this.chars.CheckHorizontalLine();
				this.reset_holefunc4 = true;
			}
			if (!pElement.UpperIgnore && !pElement.UpperItem.HorizontalLine && this.horiz_funcc)
			{
				pElement.UpperCodeResult2 = -4.2;
			}
			if (!pElement.LowerIgnore && !pElement.LowerItem.HorizontalLine && this.horiz_funcc)
			{
				pElement.LowerCodeResult2 = -4.1;
			}
			if (!pElement.NumericIgnore && !pElement.NumericItem.HorizontalLine && this.horiz_funcc)
			{
				pElement.NumericCodeResult2 = -4.1;
			}
			if (!pElement.SpecialIgnore && !pElement.SpecialItem.HorizontalLine && this.horiz_funcc)
			{
				pElement.SpecialCodeResult2 = -4.1;
			}
			pElement.Process();
		}
	}
}
