/*
 * Moves the camera during the zombie turn to where zombies act or attack, until the player clicks.
 * ZombieActivation starts a coroutine on BoardGameController that watches for a left mouse press.
 * Once that sets _screenTouched, later activation and attack calls return early, and only
 * ZombieTurnEnded clears the flag and stops the coroutine. Both framing methods collect per-zone
 * positions, let ZoneImportanceCalculator pick the most important ones and pass them to
 * CameraMover.
 */
using System.Collections;
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public class ZombieTurnCameraController
    {
        CameraMover _cameraMover;

        BoardGameBoardInfoHolder _boardInfo;
        BoardGameController _boardController;

        List<Vector2> _positionsToShow = new List<Vector2>();

        bool _screenTouched;
        Coroutine _clickCheckCorutine;

        public ZombieTurnCameraController ()
        {
            _cameraMover = CameraMover.Instance;
            _boardController = BoardGameController.Instance;
            _boardInfo = BoardGameController.Instance.BoardInfoHolder;
        }

        public void ZombieActivation ()
        {
            if (_screenTouched)
                return;

            // Stopping and restarting the watcher on every activation keeps only one coroutine
            // running.
            if (_clickCheckCorutine != null)
            {
                _boardController.StopCoroutine(_clickCheckCorutine);
                _clickCheckCorutine = null;
            }

            if (_clickCheckCorutine == null)
                _clickCheckCorutine = _boardController.StartCoroutine(CheckForClick());

            _positionsToShow.Clear();
            var mapZones = _boardInfo.AllMapZones;

            List<ZoneImportanceData> dataToSort = new List<ZoneImportanceData>();
            foreach (var v in mapZones)
            {
                var data = new ZoneImportanceData(v);
                // A zone with survivors or zombies adds each survivor's position, plus the zone's
                // own position once for each zombie with action points left, so a zone with two
                // acting zombies adds it twice.
                if (v.GetZoneZombies().Count > 0 || v.GetZoneCharacters().Count > 0)
                {
                    foreach (var survivor in v.GetZoneCharacters())
                    {
                        data.AddCharacterPosition(survivor.Positon);
                    }

                    foreach (var zombie in v.GetZoneZombies())
                    {
                        if(zombie.LeftActionPoints > 0)
                            data.AddZombiePosition(v.GetPosition());
                    }
                }

                // Zones with nothing in them are still added, with no positions.
                dataToSort.Add(data);
            }

            _positionsToShow = ZoneImportanceCalculator.GetMostImportantPositions(dataToSort, true);

            if (_positionsToShow.Count > 0)
                _cameraMover.ShowAllPositions(_positionsToShow.ToArray());
        }

        public void ZombieAttack ()
        {
            if (_screenTouched)
                return;

            _positionsToShow.Clear();
            var mapZones = _boardInfo.AllMapZones;
            List<ZoneImportanceData> dataToSort = new List<ZoneImportanceData>();
            foreach (var v in mapZones)
            {
                var data = new ZoneImportanceData(v);
                // Attack framing needs zombies and survivors in the same zone and uses the acting
                // zombies' own positions instead of the zone's.
                if (v.GetZoneZombies().Count > 0 && v.GetZoneCharacters().Count > 0)
                {
                    foreach (var zombie in v.GetZoneZombies())
                    {
                        if (zombie.LeftActionPoints > 0)
                            data.Positions.Add(zombie.Positon);
                    }
                }
                
                dataToSort.Add(data);
            }

            _positionsToShow = ZoneImportanceCalculator.GetMostImportantPositions(dataToSort, true);

            if (_positionsToShow.Count > 0)
                _cameraMover.ShowAllPositions(_positionsToShow.ToArray());
        }


        public void ZombieTurnEnded ()
        {
            _screenTouched = false;

            if (_clickCheckCorutine != null)
            {
                _boardController.StopCoroutine(_clickCheckCorutine);
                _clickCheckCorutine = null;
            }
        }

        IEnumerator CheckForClick()
        {
            while (!_screenTouched)
            {
                // The check runs only after the first yield, so a press in the frame the coroutine
                // starts is not counted.
                yield return null;
                if (Input.GetKeyDown(KeyCode.Mouse0))
                    _screenTouched = true;
            }
        }
    }
}
