/*
 * Picks the phonecall that fits the player's current station. With no station it returns null. For
 * a Completed or NearbyCompleted station it looks up the outro phonecall for that station type;
 * for any other state it looks up the intro phonecall. The station comes from the injected
 * StationController, while the lookup goes through the questionnaire database on
 * GameController.Self.
 */
using Braravex.Engine.Core;
using Braravex.SN.PhonecallSystem;
using Braravex.SN.Stations;
using System;

public class ReplayPhonecallController
{
    public event Action<Phonecall> OnPhonecallUpdated;
    private readonly StationController stationController;

    public ReplayPhonecallController(StationController stationController)
    {
        this.stationController = stationController;
    }

    public Phonecall Phonecall
    {
        get
        {
            Phonecall phonecall = null;
            Station station = stationController.CurrentStation;
            if (station == null)
            {
                return null;
            }

            Station.State state = station.GetCurrentState();
            // A completed station never falls back to its intro: if the outro lookup fails, the
            // getter returns null.
            if (state == Station.State.Completed || state == Station.State.NearbyCompleted)
            {
                if (GameController.Self.StationController.QuestionnaireController.QuestionnaireDB.TryGetOutroPhonecall(station.Type, out phonecall))
                {
                    return phonecall;
                }
            }
            else if (GameController.Self.StationController.QuestionnaireController.QuestionnaireDB.TryGetIntroPhonecall(station.Type, out phonecall))
            {
                return phonecall;
            }

            return null;
        }
    }
}
