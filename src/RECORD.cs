/*
 * firstrec is true until the first run has ended; menu_int sets it.
 */
[System.Serializable]
public class RECORD {
static public bool firstrec;
}
