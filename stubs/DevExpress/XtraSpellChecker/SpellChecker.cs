// Stand-in for DevExpress (DevExpress.XtraSpellChecker): the spell checker is an engine that is not rebuilt.
// It keeps its settings, the per-control options and the shared dictionaries it is given; checking a control
// finds nothing to correct and no word counts as misspelled. The text controller splits text into words.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraSpellChecker
{
    public enum SpellCheckMode { OnDemand, AsYouType }

    public class OptionsSpelling { }

    public class CheckAsYouTypeOptions
    {
        public bool CheckControlsInParentContainer { get; set; }
    }

    public class SpellChecker : Component
    {
        readonly Dictionary<Control, OptionsSpelling> options = new Dictionary<Control, OptionsSpelling>();
        readonly Dictionary<Control, bool> showMenu = new Dictionary<Control, bool>();

        public SpellChecker() { }
        public SpellChecker(IContainer container) { container?.Add(this); }

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public SpellCheckMode SpellCheckMode { get; set; }
        public Control ParentContainer { get; set; }
        public CheckAsYouTypeOptions CheckAsYouTypeOptions { get; } = new CheckAsYouTypeOptions();

        public void SetShowSpellCheckMenu(Control control, bool show) { showMenu[control] = show; }
        public void SetSpellCheckerOptions(Control control, OptionsSpelling options) { this.options[control] = options; }

        /// <summary>Checks the control's text (the stand-in finds nothing to correct).</summary>
        public void Check(Control control) { }

        /// <summary>Whether the control holds text the checker can check: a text box or a text editor.</summary>
        public bool CanCheck(Control control) { return control is TextBoxBase || control is DevExpress.XtraEditors.TextEdit; }

        /// <summary>Whether the text holds a misspelled word (the stand-in finds none).</summary>
        public bool IsMisspelledWord(string text, CultureInfo culture) { return false; }
    }

    public abstract class SpellCheckerDictionaryBase
    {
        public CultureInfo Culture { get; set; } = CultureInfo.InvariantCulture;
    }

    /// <summary>A dictionary in the OpenOffice format: a word list and an affix (grammar) file.</summary>
    public class SpellCheckerOpenOfficeDictionary : SpellCheckerDictionaryBase
    {
        public SpellCheckerOpenOfficeDictionary(string dictionaryPath, string grammarPath, CultureInfo culture)
        {
            DictionaryPath = dictionaryPath; GrammarPath = grammarPath; Culture = culture;
        }
        public string DictionaryPath { get; private set; }
        public string GrammarPath { get; private set; }
    }

    /// <summary>The user's own words, kept in a file.</summary>
    public class SpellCheckerCustomDictionary : SpellCheckerDictionaryBase
    {
        public string AlphabetPath { get; set; }
        public string DictionaryPath { get; set; }
    }

    /// <summary>Dictionaries that all spell checkers share.</summary>
    public class SharedDictionaryStorage : Component
    {
        static readonly List<SpellCheckerDictionaryBase> dictionaries = new List<SpellCheckerDictionaryBase>();
        public IList<SpellCheckerDictionaryBase> Dictionaries { get { return dictionaries; } }
    }
}

namespace DevExpress.XtraSpellChecker.Parser
{
    /// <summary>A place in a text.</summary>
    public abstract class Position { }

    public class IntPosition : Position
    {
        public IntPosition(int position) { ActualIntPosition = position; }
        public int ActualIntPosition { get; private set; }
    }

    /// <summary>The base of the classes that give the spell checker a control's text.</summary>
    public abstract class TextControllerBase { }

    /// <summary>Walks a text word by word.</summary>
    public class SimpleTextController : TextControllerBase
    {
        public string Text { get; set; } = string.Empty;

        /// <summary>Whether another word follows the position.</summary>
        public bool CanDoNextStep(Position position)
        {
            for (int i = ((IntPosition)position).ActualIntPosition; i < Text.Length; i++) if (IsWordChar(Text[i])) return true;
            return false;
        }

        /// <summary>The place just after the next word that starts at or after the position.</summary>
        public Position GetNextPosition(Position position)
        {
            int index = ((IntPosition)position).ActualIntPosition;
            while (index < Text.Length && !IsWordChar(Text[index])) index++;
            while (index < Text.Length && IsWordChar(Text[index])) index++;
            return new IntPosition(index);
        }

        /// <summary>The word between two places.</summary>
        public string GetWord(Position start, Position end)
        {
            int from = ((IntPosition)start).ActualIntPosition, to = ((IntPosition)end).ActualIntPosition;
            while (from < to && !IsWordChar(Text[from])) from++;
            return Text.Substring(from, to - from);
        }

        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '\''; }
    }
}

namespace DevExpress.XtraSpellChecker.Native
{
    /// <summary>Gives the spell checker the text of a text editor.</summary>
    public class SimpleTextEditTextController : Parser.TextControllerBase { }

    /// <summary>Finds the text box inside a text editor.</summary>
    public class TextEditTextBoxFinder { }

    /// <summary>Which class handles the text of a kind of control (kept).</summary>
    public class SpellCheckTextControllersManager
    {
        readonly Dictionary<Type, Type> classes = new Dictionary<Type, Type>();
        public static SpellCheckTextControllersManager Default { get; } = new SpellCheckTextControllersManager();
        public void RegisterClass(Type controlType, Type controllerType) { classes[controlType] = controllerType; }
    }

    /// <summary>Which class finds the text box of a kind of control (kept).</summary>
    public class SpellCheckTextBoxBaseFinderManager
    {
        readonly Dictionary<Type, Type> classes = new Dictionary<Type, Type>();
        public static SpellCheckTextBoxBaseFinderManager Default { get; } = new SpellCheckTextBoxBaseFinderManager();
        public void RegisterClass(Type controlType, Type finderType) { classes[controlType] = finderType; }
    }
}
