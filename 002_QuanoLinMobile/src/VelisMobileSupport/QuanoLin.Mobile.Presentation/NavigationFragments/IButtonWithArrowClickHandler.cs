/*
 * Callback contract that receives the string id of clicked arrow-button content.
 */
namespace QuanoLin.Mobile {
    public interface IButtonWithArrowClickHandler {
        void OnContentClick(string id);
    }
}
