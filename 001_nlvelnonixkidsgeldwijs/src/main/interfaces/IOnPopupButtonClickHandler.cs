/*
 * Defines handlers for clicks on a popup's custom button and for tutorial index changes, which
 * pass the new index and the TutorialFragment.
 */
using System;
using nl.velnonix.kidsgeldwijs.main.fragments;

namespace nl.velnonix.kidsgeldwijs.main.interfaces
{
    public interface IOnPopupButtonClickHandler
    {
        void OnCustomButtonClick(object sender, EventArgs e);

        void TutorialIndexChanged(int index, TutorialFragment _fragment);
    }
}
