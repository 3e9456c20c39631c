/// <summary>
/// Stage tables for stages 1 to 14 (row 0 unused). A monsterM row's length is the stage's monster
/// count; a stageM row holds the spawn delay at [3] and the kills before the first civilian at [4]
/// (the other columns are not read).
/// </summary>
public class CsStage {

	public static int[][] monsterM = {
		new int[0],
		new int[5], new int[10], new int[15], new int[20], new int[25], new int[30], new int[35],
		new int[40], new int[45], new int[50], new int[55], new int[60], new int[65], new int[70],
	};

	public static int[][] stageM = {
		new int[] { 0, 0, 0, 4, 0 },
		new int[] { 0, 0, 0, 4, 3 },
		new int[] { 0, 0, 0, 4, 4 },
		new int[] { 0, 0, 0, 4, 5 },
		new int[] { 0, 0, 0, 4, 6 },
		new int[] { 0, 0, 0, 4, 7 },
		new int[] { 0, 0, 0, 4, 8 },
		new int[] { 0, 0, 0, 4, 9 },
		new int[] { 0, 0, 0, 4, 10 },
		new int[] { 0, 0, 0, 4, 11 },
		new int[] { 0, 0, 0, 4, 12 },
		new int[] { 0, 0, 0, 4, 13 },
		new int[] { 0, 0, 0, 4, 14 },
		new int[] { 0, 0, 0, 4, 15 },
		new int[] { 0, 0, 0, 4, 16 },
	};
}
