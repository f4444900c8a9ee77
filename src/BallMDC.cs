/*
 * One ball of config/BBB.txt, as Ball_Metadata reads it, with its unlock status (0 locked,
 * 1 open).
 */
public class BallMDC
{
    public int mdc_index;
    public int idint;
    public int main_type;
    public string model_name;
    public string texture_name;
    public string ui_name;
    public string rare_type;
    public int unlock_status;
}
