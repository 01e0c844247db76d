/*
 * Keeps a 9 by 9 grid of tokens, each holding a digit and an image number, along with a score and
 * the image to use for the next replacement frame. The constructor fills the grid at random.
 * Move_Token swaps two cells, then Check_Clustering tests every 3 by 3 frame that holds the
 * destination cell. A frame of one image, or of digits 1 to 9 in row order, adds to Score and is
 * overwritten by Update with a new image and digits 0 to 8. Permutation scatters a frame's tokens
 * across the grid, and the getters expose the state.
 */
namespace ClusteringGrid.Service
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class GridManager
    {
        /// <summary>
        /// Indexed as [row][column][part], where part 0 is the digit and part 1 the image number;
        /// image 0 starts with digit 0 in every token.
        /// </summary>
        private int[][][] Grid;       //stores digit and image number for each element of the Grid
        private int GridSize;
        private int FrameSize;
        private int Score;
        /// <summary>
        /// Advanced modulo 19 by Update, so after the first replacement it stays between 0 and 18.
        /// </summary>
        private int NextToken;        //specifies the upcoming token by its image number
        private Random Randomizer;
       
        private int[] Check_Clustering(int k, int l)
        {
            // FrameLength is the distance from a frame's top-left cell to its bottom-right cell, 2
            // for a 3 by 3 frame. The clamped bounds make the loops visit every frame that fits in
            // the grid and contains (k, l): for k = 0 only top-left row 0 is tried, for k = 4 rows
            // 2 to 4.
            int FrameLength = 2, Grouping = 1;
            int l1 = Math.Max(0, k - FrameLength), l2 = Math.Min(GridSize - 1, k + FrameLength);
            int r1 = Math.Max(0, l - FrameLength), r2 = Math.Min(GridSize - 1, l + FrameLength);

            int r = -1, c = -1; // r, c are start indexes of frame if clustering happens.

            //same image in 3*3 frame
            for (int i = l1; i <= l2 - FrameLength; i++)
            {
                for (int j = r1; j <= r2 - FrameLength; j++)
                {
                    // Equal opposite corners are required before the full scan of the frame.
                    if (Grid[i][j][1] == Grid[i + FrameLength][j + FrameLength][1])
                    {
                        if (Same_Image(i, j))
                        {
                            Score += GridSize;
                            Grouping++;
                            r = i; c = j;
                            // Setting i and j to their bounds ends both loops after the first
                            // match, because the increments push them past l2 - FrameLength and r2
                            // - FrameLength.
                            i = l2; j = r2;
                        }
                    }
                }
            }

            //consecutive digits in 3*3 frame
            for (int i = l1; i <= l2 - FrameLength; i++)
            {
                for (int j = r1; j <= r2 - FrameLength; j++)
                {
                    if (Grid[i][j][0] == 1)
                    {
                        if (Consecutive_Digits(i, j))
                        {
                            Grouping++;
                            // Grouping also counts an image match found above, so a digit match
                            // alone adds 9 * 2 = 18 and both kinds together add 9 * 3 = 27; the
                            // digit match's frame overwrites r and c.
                            Score += GridSize * Grouping;
                            r = i; c = j;
                            i = l2; j = r2;
                        }
                    }
                }
            }

            // Only the last matched frame is replaced, and [-1, -1] comes back when nothing
            // matched.
            if (c != -1) Update(r, c);

            return new int[] { r, c };
        }

        private void CleanFrame(int i, int j)
        {
            for (int k = i; k < i + FrameSize; k++)
            {
                for (int l = j; l < j + FrameSize; l++)
                {
                    Grid[k][l][1] = 0;
                    Grid[k][l][0] = 0;
                }
            }
        }

        private void Update(int i, int j)
        {
            int c = -1;
            // The image cycles through 0 to 18; from the starting value 9 the first replacement
            // uses 10. Digits are written as 0 to 8 in row order, so a fresh frame does not pass
            // Consecutive_Digits.
            NextToken = (NextToken + 1) % 19;
            for (int k = i; k < i + FrameSize; k++)
                for (int l = j; l < j + FrameSize; l++)
                {
                    Grid[k][l][0] = ++c;
                    Grid[k][l][1] = NextToken;
                }
        }

        /// <summary>
        /// Swaps each frame cell, in row order, with a random cell anywhere in the grid, which may
        /// be the cell itself or one already swapped, and returns the chosen [x, y] targets in that
        /// order, one per frame cell.
        /// </summary>
        public List<int[]> Permutation(int i, int j)
        {
            List<int[]> randomlyMovedGrid = new List<int[]>(); //[] = [x, y]
            int[] movedData;
            for (int k = i; k < i + FrameSize; k++)
            {
                for (int l = j; l < j + FrameSize; l++)
                {
                    movedData = new int[] { Grid[k][l][0], Grid[k][l][1] };
                    int x = Randomizer.Next(0, GridSize), y = Randomizer.Next(0, GridSize);
                    randomlyMovedGrid.Add(new int[] { x, y });

                    //Move the token
                    Grid[k][l][1] = Grid[x][y][1];
                    Grid[k][l][0] = Grid[x][y][0];
                    Grid[x][y][1] = movedData[1];
                    Grid[x][y][0] = movedData[0];
                }
            }
            return randomlyMovedGrid;
        }

        private bool Consecutive_Digits(int i, int j)
        {
            int c = 0;
            for (int k = i; k < i + FrameSize; k++)
            {
                for (int l = j; l < j + FrameSize; l++)
                {
                    // Requires digits 1 to 9 in row-major order: 1, 2, 3 on the top row through 7,
                    // 8, 9 on the bottom.
                    if (Grid[k][l][0] != ++c) return false;
                }
            }
            return true;
        }

        internal int AddBonusTime(int Time)
        {
            // Integer division: Time 10 adds 8, any Time over 81 adds 0, and Time 0 throws
            // DivideByZeroException; the updated score is returned.
            return Score += 81 / Time;
        }

        private bool Same_Image(int i, int j)
        {
            for (int k = i; k < i + FrameSize; k++)
            {
                for (int l = j; l < j + FrameSize; l++)
                {
                    // Every cell is compared with the frame's top-left image.
                    if (Grid[i][j][1] != Grid[k][l][1]) return false;
                }
            }
            return true;
        }

        public int[] Move_Token(int i, int j, int k, int l)
        {
            //replace([i, j],[k, l])
            int[] temp = new int[] { Grid[i][j][0], Grid[i][j][1] };
            Grid[i][j][0] = Grid[k][l][0];
            Grid[i][j][1] = Grid[k][l][1];
            Grid[k][l][1] = temp[1];
            Grid[k][l][0] = temp[0];

            // Only frames around the destination (k, l) are checked; the token moved into (i, j)
            // is not.
            return Check_Clustering(k, l);
        }

        public void Initialize_Grid()
        {
            //image 0 gets blank digits, every other image gets the digits 1..GridSize
            Dictionary<int, List<int>> tokens = new Dictionary<int, List<int>>();
            int image = 0;
            // Image 0 gets GridSize zeros and images 1 to 8 each get digits 1 to 9, which makes 9
            // * 9 = 81 tokens, exactly one per cell.
            tokens.Add(image, Enumerable.Repeat(image, GridSize).ToList());
            for (image = 1; image < GridSize; image++)
            {
                tokens.Add(image, Enumerable.Range(1, GridSize).ToList());
            }

            Grid = new int[GridSize][][];
            int imageNumber, digit;
            for (int k = 0; k < GridSize; k++)
            {
                Grid[k] = new int[GridSize][];
                for (int l = 0; l < GridSize; l++)
                {
                    // Draws a random remaining image, then a random remaining digit of it; Remove
                    // drops one occurrence, and an emptied image leaves the dictionary so it is
                    // never drawn again.
                    imageNumber = tokens.ElementAt(Randomizer.Next(tokens.Count)).Key;
                    digit = tokens[imageNumber][Randomizer.Next(tokens[imageNumber].Count)];
                    tokens[imageNumber].Remove(digit);
                    if (tokens[imageNumber].Count == 0) tokens.Remove(imageNumber);
                    Grid[k][l] = new int[] { digit, imageNumber };
                }
            }
        }

        public GridManager()
        {
            Score = 0;

            // Initialize_Grid reads GridSize and Randomizer, so both must be set before it runs.
            GridSize = 9; FrameSize = 3;
            NextToken = 9;
            Randomizer = new Random();
            Initialize_Grid();
        }

        public int[][][] GetGrid()
        {
            // Returns the live array, so changes made by callers alter this manager's grid.
            return Grid;
        }
        public int GetScore()
        {
            return Score;
        }
        public int GetGridSize()
        {
            return GridSize;
        }
        public int GetFrameSize()
        {
            return FrameSize;
        }
        public int NextImageIndex
        {
            get { return NextToken; }
        }
    }
}
