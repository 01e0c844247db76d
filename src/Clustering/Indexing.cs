using ClusteringGrid.Service.Tools;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClusteringGrid.Service.Clustering
{
    class Indexing : IIndexing
    {
        private LemmaSharp.Classes.Lemmatizer WordLemmatizer;

        private MathNet.Numerics.LinearAlgebra.Matrix<double> U;
        private MathNet.Numerics.LinearAlgebra.Matrix<double> W;
        private MathNet.Numerics.LinearAlgebra.Matrix<double> VT;
        private MathNet.Numerics.LinearAlgebra.Vector<double> NormVT;
        private List<string> Concepts;

        private ILanguage Lang;

        #region Latent Semantic Model
        /// <summary>
        /// LSI must run first, because it sets Concepts and builds the matrix that SVDForLSI
        /// reduces.
        /// </summary>
        public void LSA(List<List<string>> Elements)
        {
            SVDForLSI(LSI(Elements));
        }

        public double[,] LSI(List<List<string>> Elements)
        {
            //  Dictionary of Terms => TF counter
            var Terms = new SortedDictionary<string, double[]>();
            var ElementWords = new double[Elements.Count];

            // Count the elements size and the occurrence of each word
            for (int e = 0; e < Elements.Count; e++)
            {
                List<string> Element = Elements[e];
                // The raw word count is kept, so words that lemmatize to one term still each add
                // to the element length.
                ElementWords[e] = Element.Count;
                foreach (string c in Element)
                {
                    var Term = WordLemmatizer.Lemmatize(c);
                    if (!Terms.ContainsKey(Term)) Terms.Add(Term, new double[Elements.Count]);
                    Terms[Term][e]++;
                }
            }

            int i = -1;
            // Concepts and the matrix rows share the sorted key order, so a concept's index in
            // Concepts is its row in U.
            Concepts = Terms.Keys.ToList();
            var Matrix = new double[Terms.Count, Terms.Values.First().Length];
            foreach (string Concept in Terms.Keys)
            {
                i++;
                // Document frequency of the Term, and inverse document Frequency 
                var DF = Terms[Concept].Sum(v => v > 0 ? 1 : 0);
                for (int c = 0; c < Terms[Concept].GetLength(0); c++)
                {
                    Terms[Concept][c] /= ElementWords[c];

                    // Weight is (count in element / words in element) * ln(elements / elements
                    // containing the term), rounded to 4 places. A term seen twice in a 4-word
                    // element and in 1 of 3 elements gives 0.5 * ln 3 = 0.5493. A term present in
                    // every element gets ln 1 = 0.
                    Matrix[i, c] = Terms[Concept][c] == 0 ? 0 : Math.Round(Terms[Concept][c] * Math.Log((double)ElementWords.Length / DF), 4);
                }
            }
            Lang.SaveConcepts(string.Join(" ", Terms.Keys));

            return Matrix;
        }

        public void SVDForLSI(double[,] LSIMatrix)
        {
            var Matrix = DenseMatrix.OfArray(LSIMatrix);
            var SVD = Matrix.Svd(true);

            // Singular values come in descending order, so the index of the smallest one is the
            // reduced rank k. S = [3, 2, 0.5] gives k = 2, and S = [3, 2, 0, 0] also gives 2.
            // Dropping zero values keeps W invertible for the query projection.
            var DimensionMin = SVD.S.MinimumIndex();

            U = SVD.U.SubMatrix(0, LSIMatrix.GetLength(0), 0, DimensionMin);
            W = SVD.W.SubMatrix(0, DimensionMin, 0, DimensionMin);
            VT = SVD.VT.SubMatrix(0, DimensionMin, 0, LSIMatrix.GetLength(1));

            // These are the element vector lengths |d| in the reduced space. They are computed
            // once here and reused for every query.
            NormVT = VT.ColumnNorms(2);
            // Each matrix is saved column by column: one line per column, with values separated by
            // spaces.
            Lang.SaveU(string.Join("\n", U.EnumerateColumns().Select(u => string.Join(" ", u))));
            Lang.SaveW(string.Join("\n", W.EnumerateColumns().Select(u => string.Join(" ", u))));
            Lang.SaveVT(string.Join("\n", VT.EnumerateColumns().Select(u => string.Join(" ", u))));
        }
        public Dictionary<int, double> Similarity(string Query)
        {
            // Weighting the Query as a vector of concepts frequency
            double[] QueryVector = QueryWeighting(Query, Concepts);

            // Computing the different SVD ranks for the Query in the Rank reduced Space, and their similarities against documents
            return SVDSimilarity(QueryVector);
        }
        public double[] QueryWeighting(string Query, List<string> Concepts)
        {
            double[] QueryVector = new double[Concepts.Count];
            // Counting the concepts in the query
            foreach (string c in Query.Split(' '))
            {
                var Concept = WordLemmatizer.Lemmatize(c);
                // Query words not in the vocabulary are skipped.
                var Index = Concepts.IndexOf(Concept);

                if (Index > -1)
                {
                    QueryVector[Index]++;
                }
            }
            return QueryVector;
        }
        /// <summary>
        /// This overload adds to the caller's dictionary in place, so counts from earlier calls
        /// remain.
        /// </summary>
        public double[] QueryWeighting(string Query, Dictionary<string, double> ConceptsWeights)
        {
            // Counting the concepts in the query
            foreach (string c in Query.Split(' '))
            {
                var Concept = WordLemmatizer.Lemmatize(c);

                if (ConceptsWeights.ContainsKey(Concept))
                {
                    ConceptsWeights[Concept]++;
                }
            }
            return ConceptsWeights.Values.ToArray();
        }
        public Dictionary<int, double> SVDSimilarity(double[] Query)
        {
            // L1 scaling, for example counts [2, 1, 1] become [0.5, 0.25, 0.25].
            var QueryUn = DenseVector.OfArray(Query).Normalize(1);
            // q^ = q(T)U(k)(W(k))^-1
            var QPrime = (QueryUn * U) * W.Inverse();

            var QPrimeNorm = QPrime.L2Norm();

            // Similarity = q^.d
            var DotProduct = QPrime * VT;

            // = q^.d / |q^| * |d|
            // Note that |q^| is constant therefore Sim(d1, q^) <= Sim(d2, q^) if |d1| <= |d2| , d1 & d2 Docs, q Query (^ : reductio)
            // A query with no concept of the vocabulary is similar to no element.
            var Similarities = QPrimeNorm == 0 ? DotProduct : DotProduct / (NormVT * QPrimeNorm);

            var SortedSimilarity = Enumerable.Range(0, Similarities.Count).ToDictionary(e => e, e => Similarities[e])
                                                                           .OrderByDescending(r => r.Value)
                                                                           .ToDictionary(d => d.Key, d => d.Value);
            return SortedSimilarity;
        }
        #endregion
        #region Term-document Model
        /// <summary>
        /// This model splits on spaces without lemmatizing and keeps unrounded weights.
        /// </summary>
        public SortedDictionary<string, double[]> Index(List<string> Docs)
        {
            // Dictionary of Terms => TF counter
            var Terms = new SortedDictionary<string, double[]>();
            var DocsWords = new double[Docs.Count];

            // Count the doc size and the occurrence of each word
            for (int d = 0; d < Docs.Count; d++)
            {
                var Words = Docs[d].Split(' ');
                DocsWords[d] = Words.Length;
                foreach (string Word in Words)
                {
                    if (!Terms.ContainsKey(Word)) Terms.Add(Word, new double[Docs.Count]);
                    Terms[Word][d]++;
                }
            }

            foreach (string t in Terms.Keys)
            {
                // Document frequency of the Term, and inverse document Frequency 
                var DF = Terms[t].Sum(v => v > 0 ? 1 : 0);
                for (int d = 0; d < Terms[t].GetLength(0); d++)
                {
                    Terms[t][d] /= DocsWords[d];

                    Terms[t][d] = Terms[t][d] == 0 ? 0 : Terms[t][d] * Math.Log((double)DocsWords.Length / DF);
                }
            }

            return Terms;
        }

        public Dictionary<int, double> Similarity(string Query, SortedDictionary<string, double[]> Weighting)
        {
            var Docs = new Dictionary<int, double>();

            var QueryWeighting = new Dictionary<string, double>();
            // Weighting the Query as a vector of Term frequency
            foreach (string Word in Query.Split(' '))
            {
                // Unknown query words are added to the caller's Weighting with all-zero weights,
                // so the lookups below never miss. This also makes Weighting longer.
                if (!Weighting.ContainsKey(Word)) Weighting.Add(Word, new double[Weighting.Values.First().Length]);
                if (!QueryWeighting.ContainsKey(Word)) QueryWeighting.Add(Word, 0);
                QueryWeighting[Word]++;
            }

            var W = new double[QueryWeighting.Count][];
            int l = 0;
            foreach (string Term in QueryWeighting.Keys)
            {
                // The frequency of the term in the query * the weighting of the term in each doc
                W[l++] = Weighting[Term].Select(w => w * QueryWeighting[Term]).ToArray();
            }

            // After transposing, W[d] holds each query term's contribution to document d.
            W = TransposeMatrix(W);

            var WT = TransposeMatrix(Weighting.Values.ToArray());
            // Length of the query
            var QW = Math.Sqrt(QueryWeighting.Values.Select(w => w * w).Sum());

            for (int w = 0; w < W.Length; w++)
            {
                // Similarity between the query and the document by calculating the angle between the two vectors
                Docs.Add(w, W[w].Sum() / (Math.Sqrt(WT[w].Select(p => p * p).Sum()) * QW));
            }

            // If two docs have the same number of matches docs with higher term frequencies will naturally have higher cosine similarity values
            // than docs with lower term frequencies because the query vector will be in the same angle with the higher values in the doc vector as with the lower values 
            // length has an effect on cosine similarity
            var OrderedDocs = Docs.OrderByDescending(s => s.Value).ToDictionary(d => d.Key, e => e.Value);
            return OrderedDocs;
        }

        /// <summary>
        /// Expects a non-empty, rectangular input, because the row length is read from the first
        /// row.
        /// </summary>
        private double[][] TransposeMatrix(double[][] Matrix)
        {
            var NewMatrix = new double[Matrix[0].Length][];

            for (int i = 0; i < Matrix[0].Length; i++)
            {
                NewMatrix[i] = new double[Matrix.Length];
                for (int j = 0; j < Matrix.Length; j++)
                {
                    NewMatrix[i][j] = Matrix[j][i];
                }
            }

            return NewMatrix;
        }
        #endregion

        public Indexing()
        {
            this.WordLemmatizer = new LemmaSharp.Classes.Lemmatizer();
            this.Lang = new Language(new ReadWrite());

            this.Concepts = Lang.Concepts;

            // SVDForLSI saves each matrix column by column, so U and VT are read back transposed.
            this.U = DenseMatrix.OfArray(this.Lang.UMatrix).Transpose();
            this.W = DenseMatrix.OfArray(this.Lang.WMatrix);
            this.VT = DenseMatrix.OfArray(this.Lang.VTMatrix).Transpose();
            this.NormVT = this.VT.ColumnNorms(2);
        }
        public Indexing(ILanguage Lang)
        {
            this.Lang = Lang;
            this.WordLemmatizer = new LemmaSharp.Classes.Lemmatizer();
        }
    }
}
