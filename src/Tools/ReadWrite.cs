/*
 * Parses the plain-text formats used for language resources and writes text files. The Tokenize
 * methods take resource text already in memory and return dictionaries, token lists or matrices.
 * Read opens a file by path, while Save and LoadSave write files whose names are resolved against
 * the current directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace ClusteringGrid.Service.Tools
{
    internal class ReadWrite
    {
        /// <summary>
        /// Lines may end in '\n', '\r' or "\r\n".
        /// </summary>
        public SortedDictionary<string, double> TokenizeNgram(string Resource)
        {
            SortedDictionary<string, double> ngram = new SortedDictionary<string, double>();
            char[] splits = { ' ', '\n', '\r' };
            // Replacing \r\n first stops Windows line ends from producing empty lines between
            // entries. The key on line k takes the value at position k-1, so "0.5 0.25\na b\nb c"
            // gives "a b" = 0.5 and "b c" = 0.25. The text must not end with a line break, because
            // that adds an empty key that has no value.
            var Lines = Resource.Replace("\r\n", "\n").Split('\n', '\r');
            var Probabilities = Lines[0].Split(splits);
            int i = 0;
            for (int LineIndex = 1; LineIndex < Lines.Length; LineIndex++)
            {
                ngram.Add(Lines[LineIndex], double.Parse(Probabilities[i++]));
            }
            return ngram;
        }

        public List<List<string>> TokenizeLang(string Resource)
        {
            List<List<string>> tab = new List<List<string>>();
            StringReader sr = new StringReader(Resource);

            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Splitting on single spaces keeps empty tokens where spaces repeat, so "a  b"
                // gives [a, "", b].
                tab.Add(line.Length == 0 ? new List<string>() : line.Split(' ').ToList());
            }
            return tab;
        }

        public SortedDictionary<string, string> TokenizeA(string Resource)
        {
            SortedDictionary<string, string> tab = new SortedDictionary<string, string>();
            StringReader sr = new StringReader(Resource);

            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Each line is a name followed by pipe-separated aliases, and each alias maps to
                // the name, so "go|run|walk" gives run→go and walk→go. A repeated alias is written
                // to the console before Add throws ArgumentException.
                var Fields = line.Split('|');
                for (int i = 1; i < Fields.Length; i++)
                {
                    if (tab.ContainsKey(Fields[i])) System.Console.Write(Fields[i]);
                    tab.Add(Fields[i], Fields[0]);
                }
            }
            return tab;
        }

        public SortedDictionary<string, string[]> TokenizeVocab(string Resource)
        {
            StringReader sr = new StringReader(Resource);
            string line;
            var tab = new SortedDictionary<string, string[]>();
            string[] Fields = new string[0];
            while ((line = sr.ReadLine()) != null)
            {
                Fields = line.Split('|');
                // A line without a pipe still gets a key, with an empty array as its value.
                tab.Add(Fields[0], Fields.ToList().GetRange(1, Fields.Length - 1).ToArray());
            }
            return tab;
        }

        internal List<string> TokenizeConcept(string Resource)
        {
            StringReader sr = new StringReader(Resource);
            return sr.ReadLine().Split(' ').ToList();
        }

        internal double[,] TokenizeMatrix(string Resource)
        {
            int Column, Row = -1;
            StringReader sr = new StringReader(Resource);
            string line = sr.ReadLine();
            int Columns = line.Split(' ').Length;
            // The row count is the number of '\n' characters plus one, and the column count comes
            // from the first line. Text ending in a line break leaves its last row at zero, and a
            // later line with more values than the first throws IndexOutOfRangeException.
            double[,] Matrix = new double[Resource.Count(c => c == '\n') + 1, Columns];

            Row++;
            Column = 0;
            foreach (string Value in line.Split(' '))
            {
                Matrix[Row, Column++] = double.Parse(Value);
            }
            while ((line = sr.ReadLine()) != null)
            {
                Row++;
                Column = 0;
                foreach (string Value in line.Split(' '))
                {
                    Matrix[Row, Column++] = double.Parse(Value);
                }
            }
            return Matrix;
        }

        internal List<int> TokenizeJoin(string Resource)
        {
            StringReader sr = new StringReader(Resource);
            return sr.ReadLine().Split(' ').Select(c => int.Parse(c)).ToList();
        }

        public List<List<string>> Read(string Resource)
        {
            List<List<string>> tab = new List<List<string>>();
            // Unlike the Tokenize methods, Read takes a file path rather than resource text.
            StreamReader sr = new StreamReader(Resource);

            string line;
            while ((line = sr.ReadLine()) != null)
            {
                tab.Add(line.Split(' ').ToList());
            }
            sr.Close();
            return tab;
        }

        public void LoadSave(string FileName, string Text)
        {
            // Reads the whole file and writes it back with a newline and Text appended.
            var txt = File.ReadAllText(new FileInfo(FileName).FullName);
            File.WriteAllText(new FileInfo(FileName).FullName, txt + "\n" + Text);
        }

        internal void Save(string FileName, string Concepts)
        {
            File.WriteAllText(new FileInfo(FileName).FullName, Concepts);
        }
    }
}
