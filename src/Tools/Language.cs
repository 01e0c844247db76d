/*
 * Serves the language-dependent resources for one selected language: embedded text parsed through
 * ReadWrite, output file names, a culture name, fixed reply phrases and an About text. Each
 * per-language field is a two-element array with English at index 0 and French at index 1. Every
 * property and save method indexes its array with ID, which the constructor sets to 1.
 * Resource-backed properties parse their text anew on each read, so every access returns a new
 * object and costs a full parse. Save methods write through ReadWrite under the file name for the
 * current ID.
 */
using ClusteringGrid.Properties;
using System.Collections.Generic;

namespace ClusteringGrid.Service.Tools
{
    internal class Language : ILanguage
    {
        ReadWrite RW;
        /// <summary>
        /// Parallel arrays indexed by ID. The arrays without File in their name hold embedded
        /// resource text, and the ...FileLang arrays hold output file names, which ReadWrite
        /// resolves against the current directory.
        /// </summary>
        string[] AnnotationsLang, UnigramsLang, BigramsLang, TrigramsLang, UnigramFileLang, BiGramFileLang, TrigramFileLang,ConceptFileLang,
            ConceptsLang, TextsLang, UFileLang, WFileLang, VTFileLang, ULang, WLang, VTLang, TrainingsLang, TypesLang,JoiningTablesLang, 
            TypeFileLang,JoiningTableFileLang, VocabularyLang, CulturesLang;
        /// <summary>
        /// Reply phrase lists filled by InitializeLanguage. The two languages' lists differ in
        /// length (for example Bye has 6 English entries and 5 French ones), so an index that is
        /// valid for one language can be out of range for the other.
        /// </summary>
        List<string>[] HowLang, QuestCmdLang, ErrorMenuLang, AmbiguosLang, ByeLang, PauseLang, ResumeLang;
        string[] AboutLang,DialogueFileLang;

        /// <summary>
        /// ID and the phrase lists are set before the resource arrays. Every array must be filled
        /// before any property is read, because each property indexes its array with ID.
        /// </summary>
        public Language(ReadWrite RW)
        {
            ID = 1;
            this.RW = RW;
            InitializeLanguage();
            AnnotationsLang = new string[] { Resources.AnnotationEN, Resources.AnnotationFR };
            UnigramsLang = new string[] { Resources.UnigramEN, Resources.UnigramFR };
            BigramsLang = new string[] { Resources.BigramEN, Resources.BigramFR };
            TrigramsLang = new string[] { Resources.TrigramEN, Resources.TrigramFR };

            UnigramFileLang = new string[] { "UnigramEN.txt", "UnigramFR.txt" };
            BiGramFileLang = new string[] { "BigramEN.txt", "BigramFR.txt" };
            TrigramFileLang = new string[] { "TrigramEN.txt", "TrigramFR.txt" };
            ConceptFileLang = new string[] { "ConceptEN.txt", "ConceptFR.txt" };
            UFileLang = new string[] { "UEN.txt", "UFR.txt" };
            WFileLang = new string[] { "WEN.txt", "WFR.txt" };
            VTFileLang = new string[] { "VTEN.txt", "VTFR.txt" };
            JoiningTableFileLang = new string[] { "JoiningTableEN.txt", "JoiningTableFR.txt" };
            TypeFileLang = new string[] { "TypesEN.txt", "TypesFR.txt" };
            DialogueFileLang = new string[] { "DialogueEN.txt","DialogueFR.txt"};

            CulturesLang = new string[] { "en-GB", "fr-FR" };
            ConceptsLang = new string[] { Resources.ConceptEN, Resources.ConceptFR };
            TextsLang = new string[] { Resources.TextEN, Resources.TextFR };
            ULang = new string[] { Resources.UEN, Resources.UFR };
            WLang = new string[] { Resources.WEN, Resources.WFR };
            VTLang = new string[] { Resources.VTEN, Resources.VTFR };
            TrainingsLang = new string[] { Resources.TrainingEN, Resources.TrainingFR };
            JoiningTablesLang = new string[] { Resources.JoiningTableEN, Resources.JoiningTableFR };
            TypesLang = new string[] { Resources.TypesEN, Resources.TypesFR };
            VocabularyLang = new string[] { Resources.VocabularyEN, Resources.VocabularyFR };
        }

        /// <summary>
        /// The getter is private, so outside code can switch the language but cannot read the
        /// index. Only 0 and 1 are valid; any other value makes every indexed property and save
        /// method throw IndexOutOfRangeException.
        /// </summary>
        public int ID { private get; set; }

        public SortedDictionary<string, string> Annotations
        {
            // The annotation resource is parsed again on each read. Each key is one pipe-separated
            // alias, and its value is the first field of the same line (see TokenizeA).
            get { return RW.TokenizeA(AnnotationsLang[ID]); }
            private set{ value = RW.TokenizeA(AnnotationsLang[ID]); } 
        }

        public SortedDictionary<string, double> Unigram 
        {
            // Reads the embedded resource, not the file written by SaveUniGram. Both use the
            // layout of one probability line followed by one key per line.
            get { return RW.TokenizeNgram(UnigramsLang[ID]); }
            private set { value = RW.TokenizeNgram(UnigramsLang[ID]); }
        }

        public SortedDictionary<string, double> Bigram 
        {
            get { return RW.TokenizeNgram(BigramsLang[ID]); }
            private set { value = RW.TokenizeNgram(BigramsLang[ID]); }
        }

        public SortedDictionary<string, double> Trigram 
        {
            get { return RW.TokenizeNgram(TrigramsLang[ID]); }
            private set { value = RW.TokenizeNgram(TrigramsLang[ID]); }
        }

        public List<string> Concepts 
        {
            // Only the first line of the concept resource is used, split on single spaces.
            get { return RW.TokenizeConcept(ConceptsLang[ID]); }
            private set { value = RW.TokenizeConcept(ConceptsLang[ID]); }
        }

        public List<List<string>> MonoLangualText 
        {
            // Each text line becomes one sentence of space-separated tokens. An empty line becomes
            // an empty list, which LM still pads with start and end markers for the n-gram passes.
            get { return RW.TokenizeLang(TextsLang[ID]); }
            private set { value = RW.TokenizeLang(TextsLang[ID]); }
        }

        public double[,] UMatrix 
        {
            // Rows come from lines and columns from space-separated numbers (see TokenizeMatrix),
            // so every line needs the same number of values.
            get { return RW.TokenizeMatrix(ULang[ID]); }
            private set { value = RW.TokenizeMatrix(ULang[ID]); }
        }

        public double[,] WMatrix 
        {
            get { return RW.TokenizeMatrix(WLang[ID]); }
            private set { value = RW.TokenizeMatrix(WLang[ID]); }
        }
        
        public double[,] VTMatrix 
        {
            get { return RW.TokenizeMatrix(VTLang[ID]); }
            private set { value = RW.TokenizeMatrix(VTLang[ID]); }
        }

        public List<List<string>> TrainingSample 
        {
            // Uses the same line-per-sentence layout as MonoLangualText, but reads the training
            // resource.
            get { return RW.TokenizeLang(TrainingsLang[ID]); }
            private set { value = RW.TokenizeLang(TrainingsLang[ID]); }
        }

        public List<List<string>> Types 
        {
            get { return RW.TokenizeLang(TypesLang[ID]); }
            private set { value = RW.TokenizeLang(TypesLang[ID]); }
        }

        public List<int> JoiningTable 
        {
            // Only the first line of the resource is read, as space-separated integers.
            get { return RW.TokenizeJoin(JoiningTablesLang[ID]); }
            private set { value = RW.TokenizeJoin(JoiningTablesLang[ID]); }
        }

        public SortedDictionary<string, string[]> Vocabulary 
        {
            // Keys are the first pipe-separated field of each line and values are the remaining
            // fields. A repeated key makes the read throw ArgumentException.
            get { return RW.TokenizeVocab(VocabularyLang[ID]); }
            private set { value = RW.TokenizeVocab(VocabularyLang[ID]); }
        }
        
        public string Culture 
        {
            get { return CulturesLang[ID]; }
            private set { value = CulturesLang[ID]; }
        }

        /// <summary>
        /// Unlike the resource properties, these return the stored list itself, so changes a caller
        /// makes stay visible to later reads.
        /// </summary>
        public List<string> How { get { return HowLang[ID]; } }

        public List<string> QuestCmd { get { return QuestCmdLang[ID]; } }

        public List<string> ErrorMenu { get { return ErrorMenuLang[ID]; } }

        public List<string> Ambiguos { get { return AmbiguosLang[ID]; } }

        public List<string> Bye { get { return ByeLang[ID]; } }

        public List<string>Pause { get { return PauseLang[ID]; } }

        public List<string> Resume { get { return ResumeLang[ID]; } }
        
        public string About {get{ return AboutLang[ID]; } }

        public void SaveUniGram(SortedDictionary<string, double> UniGram)
        {
            // Writes the values on one space-separated line and the keys one per line. A
            // SortedDictionary lists Values and Keys in the same sorted order, so the positions
            // pair up as TokenizeNgram and LM.NGram expect when reading.
            RW.Save(UnigramFileLang[ID], string.Join(" ", UniGram.Values) + "\n" + string.Join("\n", UniGram.Keys));
        }

        public void SaveBiGram(SortedDictionary<string, double> BiGram)
        {
            RW.Save(BiGramFileLang[ID], string.Join(" ", BiGram.Values) + "\n" + string.Join("\n", BiGram.Keys));
        }

        public void SaveTrigram(SortedDictionary<string, double> TriGram)
        {
            RW.Save(TrigramFileLang[ID], string.Join(" ", TriGram.Values) + "\n" + string.Join("\n", TriGram.Keys));
        }

        public void SaveConcepts(string Concepts)
        {
            // Replaces the whole contents of the current language's file with the given text.
            RW.Save(ConceptFileLang[ID], Concepts);
        }

        public void SaveU(string U)
        {
            RW.Save(UFileLang[ID], U);
        }

        public void SaveW(string W)
        {
            RW.Save(WFileLang[ID], W);
        }

        public void SaveVT(string VT)
        {
            RW.Save(VTFileLang[ID], VT);
        }

        public void SaveTypes(string Types)
        {
            RW.Save(TypeFileLang[ID], Types);
        }

        public void SaveJoiningTable(string JoiningTable)
        {
            RW.Save(JoiningTableFileLang[ID], JoiningTable);
        }

        public void SaveDialogue(string Utterance)
        {
            // Appends a newline and the utterance to the current dialogue file. The file must
            // already exist, because it is read first and File.ReadAllText throws when it is
            // missing.
            RW.LoadSave(DialogueFileLang[ID], Utterance);
        }

        /// <summary>
        /// Fills the phrase lists and the About text with English at index 0 and French at index 1,
        /// in the same order as the other per-language arrays.
        /// </summary>
        void InitializeLanguage()
        {
            HowLang = new List<string>[] { 
                new List<string>() { "well", "well today", "ho good", "ho good you too?", "i'am fine and you?", "fine", "alright thanks", "good and you", "cool" },
                new List<string>() { "ça peut aller", "cool", "ça baigne et toi?", "tout va bien", "ça roule", "très bien merci et toi","super et toi", "bien merci et toi","comme-ci" }
            };
            QuestCmdLang = new List<string>[] { 
                new List<string>() { " ", "of course yes", "of course", "with pleasur", "of course", "yeah", "no problem", "yes i do" },
                new List<string>() { "bien entendu", "pas soucis","avec plasir"," ","bien","ça marche","bien que!" }
            };
            ErrorMenuLang = new List<string>[] { 
                new List<string>() { " is not from this menu , you must leave this window ", " is not in the menu Current ", " can not be accessed here ", " is not here , return" },
                new List<string>() { " ne fait pas partir de ce menu, il faut quitter cette fenêtre"," n'est pas dans le menu courrant"," ne peut être accédé dépuis ici", " n'est pas ici, retourne"}
            };
            AmbiguosLang = new List<string>[] { 
                new List<string>() { "what you seek is not from my compétance ", " honêttement i do not understand ", "i really do not see what you want ", "can you express yourself differently", "be more clear ", " can you repeat in other words " },
                new List<string>() { "ce que tu cherche ne fait partir de mes compétance", "honêttement je n'est pas bien compris", "je ne vois vraiment pas ce que tu veut", "peux-tu t'exprimer autrement", "soit plus claire", "peux-tu repéter en d'autres termes" }
            };
            ByeLang = new List<string>[] { 
                new List<string>() { "see you soon ", "next time ", "see you", "goodbye", "bey", "byebye" },
                new List<string>() { "à bientôt", "à plus", "salut", "au revoir", "à la prochaine" }
            };
            PauseLang = new List<string>[] { 
                new List<string>() { "break ", " the break is launched ", "pee break ", "break time ", "see you", "at soon" },
                new List<string>() { "la pause","la pause est lancée","pause pipi","à tout" }
            };
            ResumeLang = new List<string>[] { 
                new List<string>() { "here we go again ", " you can continue ", " go there ", " gooo" },
                new List<string>() { "c'est reparti", "tu peux continue","vas y","allééé" }
            };
            
            // Verbatim strings keep their line breaks and leading spaces, so the text is shown
            // exactly as laid out here.
            AboutLang = new string[] { 
                @"The game ' ClusteringGrid ': 
 Consists together 9 tokens in a square area of the grid. The grouping is done by  image and/or digit ordered in increasing numbers . 
 They obtien maximum score grouping the same image and  increasing numbers.
 NOTE: Click on the icon to the microphone to speak or type text in the black zone",

                @"Le jeu ' ClusteringGrid ':
 Consiste à rassemble 9 jetons dans une zone carrée de la grille. Le regroupement se fait par image et ou par chiffre ordonnés en nombres croissants. 
 On obtien le maximum de points en regroupement la même image et les nombres croissants.
 NB: Cliquer sur l'icon du micro pour parle ou tapper le texte dans la zone en noire"
            };
        }
    }
}
