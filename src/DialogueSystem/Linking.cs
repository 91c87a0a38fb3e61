/*
 * Two linking modes, AND and OR, with the values 0 and 1.
 */
namespace DialogueSystem {
    public enum Linking {
        AND,
        OR
    }
}
