/*
 * Defines callbacks that refresh the footer profile and enable, delay-enable or disable the footer
 * buttons.
 */
namespace nl.velnonix.kidsgeldwijs.main.interfaces
{
    public interface FooterCallback
    {
        void UpdateFooterProfile();
        void EnableFooterButtons();
        void EnableFooterButtonsDelayed();
        void DisableFooterButtons();
    }
}
