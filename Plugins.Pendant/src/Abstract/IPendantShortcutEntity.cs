/*
 * An entity with an integer ID that can be highlighted.
 */
namespace Plugins.Pendant.Abstract {
    public interface IPendantShortcutEntity {
        int ID { get; set; }
        bool IsHighlighted { get; set; }
    }
}
