/*
 * Holds a search as free keyword text plus named criteria, and converts both to and from the text
 * form name:{value}. Parse fills the criteria through SetCriteria and keeps the leftover text as
 * the keyword; SearchPattern rebuilds the string with the keyword first and the criteria after it
 * in sorted key order. Each change raises PropertyChanging and PropertyChanged with a null name,
 * which means all properties. Criterion names are lower-cased on both set and get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    [DataContract]
    public class SearchCriteria : INotifyPropertyChanging, INotifyPropertyChanged
    {
        [DataMember]
        private IDictionary<string, string> criteria;

        [DataMember]
        private string keyword;

        public SearchCriteria()
        {
            criteria = new SortedDictionary<string, string>();
        }

        public SearchCriteria(string searchText) : this()
        {
            Parse(searchText);
        }

        #region Intrinsic criteria members

        public string Keyword
        {
            get { return keyword; }
            set
            {
                if (keyword != value)
                {
                    OnPropertyChanging(null);
                    keyword = value;
                    OnPropertyChanged(null);
                }
            }
        }

        #endregion

        public void Parse(string value)
        {
            OnPropertyChanging(null);

            criteria.Clear();

            // Each match is name:{value} followed by whitespace or the end of the text; for
            // "invoice author:{Smith} year:{2020}" it yields author=Smith and year=2020, and the
            // keyword left after removal and trimming is "invoice".
            var info = Regex.Matches(value, @"(?<name>[\w]+?):\{(?<value>.+?)}(?:^[\}]|\s|$)", RegexOptions.Singleline);
            keyword = value;
            if (info.Count > 0)
            {
                foreach (var match in info.Cast<Match>())
                {
                    SetCriteria(match.Groups["name"].Value, match.Groups["value"].Value);
                    // Replace removes every occurrence of the matched text.
                    keyword = keyword.Replace(match.Value, "");
                }
            }

            keyword = keyword.Trim();

            OnPropertyChanged(null);
        }

        #region Criteria management methods


        public void SetCriteria(string criteriaName, string pattern)
        {
            OnPropertyChanging(null);

            criteriaName = criteriaName.ToLower();
            // A null or empty pattern removes the criterion, so SearchPattern never writes
            // name:{}.
            if (string.IsNullOrEmpty(pattern))
            {
                if (criteria.ContainsKey(criteriaName))
                    criteria.Remove(criteriaName);
            }
            else
                criteria[criteriaName] = pattern;

            OnPropertyChanged(null);
        }

        public string GetCriteria(string criteriaName)
        {
            criteriaName = criteriaName.ToLower();
            if (criteria.ContainsKey(criteriaName))
                return criteria[criteriaName];
            return null;
        }

        #endregion

        public string SearchPattern
        {
            get
            {
                // With keyword "invoice" and criteria year=2020 and author=Smith, this gives
                // "invoice author:{Smith} year:{2020}"; an empty keyword leaves only the criteria
                // after Trim.
                string critText = string.Join(" ", criteria.Select(c => c.Key + ":{" + c.Value + "}").ToArray()).Trim();
                return (Keyword + (string.IsNullOrEmpty(critText) ? "" : (" " + critText))).Trim();
            }
            set
            {
                Parse(value);
            }
        }



        public virtual void CopyFrom(SearchCriteria other)
        {
            // Copies by reference, so both objects then share one criteria dictionary; no change
            // events are raised.
            criteria = other.criteria;
            keyword = other.keyword;
        }

        #region Overrides

        public override string ToString()
        {
            return SearchPattern;
        }


        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanging(string propertyName)
        {
            if (PropertyChanging != null)
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
