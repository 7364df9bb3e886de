/*
 * Pairs a source DataColumn with an optional target column and converts lists of such pairs to and
 * from comma-joined "source=>target" text. A pair counts as mapped only while its target is
 * non-null. Unmap clears the target, and the AutoMapWithColumnName overloads fill it by exact,
 * case-sensitive name match, optionally also requiring equal DataType. GetMappingsParsableString
 * writes the text that CreateMappings reads back. The columns CreateMappings builds carry only
 * names, so a caller needing real columns must look them up by name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace SelbeTro.DataProcess
{   
    public class DataColumnMapping
    {     
        /// <summary>
        /// Create splits on this separator. ToString writes the same "=&gt;" as a literal.
        /// </summary>
        public const string PARSER_SEPARATOR = "=>";

        private System.Data.DataColumn _source;
        private System.Data.DataColumn _target;

        public System.Data.DataColumn SourceColumn
        {
            get { return _source; }
        }

        public bool IsMapped
        {
            get { return _target != null; }
        }

        public System.Data.DataColumn TargetColumn
        {
            get { return _target; }
            set { _target = value; }
        }
    
        /// <summary>
        /// Source is required. Target may be null, which gives an unmapped entry.
        /// </summary>
        public DataColumnMapping(System.Data.DataColumn src, System.Data.DataColumn target)
        {
            if (src == null) throw new ArgumentNullException("src");
            _source = src;
            _target = target;
        }

        public static DataColumnMapping CreateMapping(System.Data.DataColumn src, System.Data.DataColumn target)
        {
            return new DataColumnMapping(src, target);
        }

        public void Unmap()
        {
            _target = null;
        }

        public override string ToString()
        {
            // An unmapped entry prints as e.g. "Name=>()". Create would read that as a target
            // named "()", so use ToParsableString for text meant to be read back.
            return _source.ColumnName + "=>" + (_target != null ? _target.ColumnName : "()");
        }        

        public string ToParsableString()
        {
            // Returns empty for an unmapped pair; GetMappingsParsableString skips such pairs
            // anyway.
            if (!IsMapped) return string.Empty;
            return _source.ColumnName + PARSER_SEPARATOR + _target.ColumnName;
        }
        
        /// <summary>
        /// Returns one mapping per source that finds a usable target. Sources without one are left
        /// out, so the result can be shorter than sources.
        /// </summary>
        public static DataColumnMapping[] AutoMapWithColumnName(System.Data.DataColumn[] sources, System.Data.DataColumn[] targets, bool ignoredatatype)
        {
            List<DataColumnMapping> m = new List<DataColumnMapping>();
            foreach (System.Data.DataColumn c in sources)
            {
                foreach (System.Data.DataColumn t in targets)
                    if (c.ColumnName == t.ColumnName)
                    {// name must be complete                        
                        // This reduces to "types are checked and differ". The break then drops
                        // this source without trying later targets, so only the first same-named
                        // target is considered. E.g. source Id:int against targets [Id:string,
                        // Id:int] with ignoredatatype false yields no mapping.
                        if (!ignoredatatype && (ignoredatatype || c.DataType != t.DataType)) break;
                        m.Add(new DataColumnMapping(c, t));
                        break;
                    }
            }
            return m.ToArray();
        }

        /// <summary>
        /// Changes the given mappings in place and returns how many got a target. With
        /// doesoverwrite false, entries that are already mapped are skipped and not counted.
        /// </summary>
        public static int AutoMapWithColumnName(List<DataColumnMapping> mappings, System.Data.DataColumn[] targets, bool ignoredatatype, bool doesoverwrite)
        {            
            int count = 0;
            foreach (DataColumnMapping m in mappings)
            {
                if (!doesoverwrite && m.IsMapped) continue;
                foreach (System.Data.DataColumn t in targets)
                {
                    // name must be complete
                    if (m.SourceColumn.ColumnName == t.ColumnName)
                    {
                        // As in the array overload, a type mismatch stops the search. An entry
                        // being overwritten then keeps its previous target and is not counted.
                        if (!ignoredatatype && (ignoredatatype || m.SourceColumn.DataType != t.DataType)) break;
                        m.TargetColumn = t;// map                        
                        count++;
                        break;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Entries are joined with ",", the separator CreateMappings splits on, e.g.
        /// "a=&gt;b,c=&gt;d". Unmapped entries are left out.
        /// </summary>
        public static string GetMappingsParsableString(DataColumnMapping[] mappings)
        {           
            StringBuilder sb = new StringBuilder();
            foreach (DataColumnMapping m in mappings)
                if (m.IsMapped)
                    sb.Append((sb.Length > 0 ? "," : string.Empty) + m.ToParsableString());
            return sb.ToString();
        }

        public static DataColumnMapping[] CreateMappings(string parsablestr)
        {
            List<DataColumnMapping> al = new List<DataColumnMapping>();
            if (!string.IsNullOrEmpty(parsablestr))
            {
                // Every piece must contain "=>" or Create throws ArgumentException. A trailing
                // comma, as in "a=>b,", therefore fails on the empty last piece.
                string[] a = parsablestr.Split(',');
                foreach (string s in a) al.Add(Create(s));
            }
            return al.ToArray();
        }

        public static DataColumnMapping Create(string parsablestr)
        {
            // Splits at the first separator: "a=>b=>c" gives source "a" and target "b=>c", and
            // "=>b" gives an empty source name.
            if (!string.IsNullOrEmpty(parsablestr) && parsablestr.IndexOf(PARSER_SEPARATOR) > -1)
                return Create(parsablestr.Substring(0, parsablestr.IndexOf(PARSER_SEPARATOR)), parsablestr.Substring(parsablestr.IndexOf(PARSER_SEPARATOR) + PARSER_SEPARATOR.Length));
            else throw new ArgumentException("parsablestr");
        }

        public static DataColumnMapping Create(string srccolnm, string trcolnm)
        {
            // The new columns belong to no table and carry only the given names.
            return new DataColumnMapping(new System.Data.DataColumn(srccolnm), new System.Data.DataColumn(trcolnm));
        }

        public static string ToString(DataColumnMapping[] mappings)
        {
            StringBuilder sb = new StringBuilder();
            // A null array gives an empty string.
            if (mappings != null)
            {
                foreach (DataColumnMapping m in mappings)
                {
                    if (sb.Length > 0) sb.Append(",");
                    sb.Append(m.ToString());
                }
            }
            return sb.ToString();
        }
    }
}
