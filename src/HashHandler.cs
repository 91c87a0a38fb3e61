/*
 * Created and kept by GameController; it has no members yet.
 */
public class HashHandler
{
}
