/*
 * Runs the zombie phase of a turn in rounds. Each round plans a target for every zone holding
 * zombies with action points left. Zombies that share a zone with characters are queued to attack.
 * The others walk toward zones reported by GetZonesWithVisibleCharacters or toward the noisest
 * zone, hit a barricade, or idle. Callbacks raise activatedZombies, and when it reaches
 * zombiesToActivate, CheckIfAllActivated starts the attack step. FinishActivation then shows a hit
 * frame for each character killed in the round. It starts another round while any zombie still has
 * action points; otherwise it applies the gathered rotten skill uses and ends the turn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Ingame.Zombies;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Constants;

using DG.Tweening;
using DarkTonic.MasterAudio;



namespace Selrolor.Zombicide.Ingame {
    public class BoardGameZombieTurn {
        /// <summary>
        /// MasterAudio sound ids; GetSoundAttackIdForAttackingZombies picks one for each attack
        /// step.
        /// </summary>
        private const string SOUND_ATTACK_ID_WALKER = "zombie_attack_walker";
        private const string SOUND_ATTACK_ID_RUNNER = "zombie_attack_runner";
        private const string SOUND_ATTACK_ID_FATTY = "zombie_attack_fatty";
        private const string SOUND_ATTACK_ID_ABOMINATION = "zombie_attack_abomination"; 
        private const string SOUND_ATTACK_ID_TOXIC = "zombie_attack_toxic";

        private readonly BoardGameController boardController;
        private readonly ZombiePathFinding pathFinding;
        private readonly ZombieTurnCameraController _turnCameraContoll;


        /// <summary>
        /// Number of zombies with action points at the start of a round. activatedZombies counts
        /// those that have reported, and CheckIfAllActivated resets both together when they meet.
        /// </summary>
        private int zombiesToActivate;
        private int activatedZombies;
        /// <summary>
        /// Counts finished attacks; the parameterless AttackActionEnded compares it with
        /// attackingZombies.Count.
        /// </summary>
        private int attackedZombies;

        private List<ZoneMoveInfo> zonesToMoveInfo = new List<ZoneMoveInfo>();
        private List<BoardZone> attackedZones = new List<BoardZone>();
        /// <summary>
        /// Zombies that share a zone with characters this round. The queue is filled during
        /// activation, attacked in PerformeAttack and cleared in FinishActivation.
        /// </summary>
        private Queue<BoardZombie> attackingZombies = new Queue<BoardZombie>();
        /// <summary>
        /// Characters with the rotten skill found in attack zones during the turn. Each one is
        /// added once, and the skill is used for all of them when the turn ends.
        /// </summary>
        private List<BoardCharacter> rotenUsed = new List<BoardCharacter>();

        /// <summary>
        /// Each character's dead flag, captured at the start of every round and indexed like
        /// BoardCharacters, so FinishActivation can tell who died in this round.
        /// </summary>
        private bool[] charactersIsDeadState;
        private BoardZombie myZombie;


        public BoardGameZombieTurn(BoardGameController boardController) {
            pathFinding = new ZombiePathFinding();
            this.boardController = boardController;
            // Sized once here, so the snapshot relies on the character list keeping this count for
            // the life of this object.
            charactersIsDeadState = new bool[boardController.BoardCharacters.Count];
            _turnCameraContoll = new ZombieTurnCameraController();
        }


        public bool IsActivationPossible {
            get { return GetCountOfActiveZombies() > 0; }
        }

        public void StartTurn() {
            var zoneAutoFocusDelay = 0f;

            // The camera move and 1.5 s pause happen only when some zombie can act. Otherwise
            // activation runs after a zero delay and falls straight through to ending the turn.
            if (IsActivationPossible) {
                zoneAutoFocusDelay = 1.5f;
                _turnCameraContoll.ZombieActivation();
            }
            
            BoardGameController.Instance.StartCoroutine(DelayZombieActivation(zoneAutoFocusDelay));
        }

        IEnumerator DelayZombieActivation(float delay) {
            yield return new WaitForSeconds(delay);
            ZombieActivation();
        }

        /// <summary>
        /// Example with nothing to activate: zombiesToActivate is 0, CheckIfAllActivated sees 0 ==
        /// 0, PerformeAttack finds an empty queue, and FinishActivation ends the turn.
        /// </summary>
        private void ZombieActivation() {
            DefineMoveInfo();
            // Zones are handled in ascending distance, so zones holding characters (distance 0)
            // queue their attackers before any zombie moves.
            SortByDistance();

            for (var i = 0; i < charactersIsDeadState.Length; i++) {
                charactersIsDeadState[i] = boardController.BoardCharacters[i].Health.IsDead;
            }

            zombiesToActivate = GetCountOfActiveZombies();

            if (zombiesToActivate > 0) {

                for (var i = 0; i < zonesToMoveInfo.Count; i++) {
                    var zombiesOnZone = GetActiveZombiesInZone(zonesToMoveInfo[i].zone);

                    if (zombiesOnZone.Count > 0) {
                        // Zombies already with characters do not move. They are queued and count
                        // as activated at once, which can start the attack step inside this loop
                        // if they are the last to report.
                        if (zonesToMoveInfo[i].zone.GetZoneCharacters().Count > 0) {

                            foreach (var character in zonesToMoveInfo[i].zone.GetZoneCharacters()) {
                                if (character.Skills.HasSkill(ConstantsSkills.Skill.rotten) && !rotenUsed.Contains(character)) {
                                    rotenUsed.Add(character);
                                }
                            }

                            for (var j = 0; j < zombiesOnZone.Count; j++) {
                                attackingZombies.Enqueue(zombiesOnZone[j]);
                                activatedZombies++;
                                CheckIfAllActivated();
                            }
                        } else {
                            var nextZones = zonesToMoveInfo[i].nextZones; 

                            for (var j = 0; j < zombiesOnZone.Count; j++) {
                                if (nextZones.Length > 0) {
                                    var currentZone = GeneralHelpers.GetZoneInPosition(zombiesOnZone[j].transform.position);
                                    // The target is chosen at random among the planned next zones,
                                    // so zombies in the same zone may head to different ones.
                                    var targetZone = nextZones[Random.Range(0, nextZones.Length)];
                                    
                                    var walkableNeighbours = currentZone.GetNeighborZones(BoardZone.ConnectionType.WALK);
                                    var shootableNeighboursWithBarricades = currentZone.GetNeighborZones(BoardZone.ConnectionType.SHOOT);
                                    
                                    // A walk connection gives a normal move. A shoot-only
                                    // connection with barricades in the current zone makes the
                                    // zombie hit a random barricade instead. Anything else leaves
                                    // it idle, and every branch reports back through
                                    // MoveActionEnded.
                                    if (walkableNeighbours.Contains(targetZone)) {
                                        zombiesOnZone[j].MoveAction(targetZone, MoveActionEnded);
                                    } else if (shootableNeighboursWithBarricades.Contains(targetZone) && currentZone.GetZoneBarricades().Count > 0) {
                                        zombiesOnZone[j].AttackBarricadeAction(currentZone.GetZoneBarricades()[Random.Range(0, currentZone.GetZoneBarricades().Count)], MoveActionEnded);
                                    } else {
                                        zombiesOnZone[j].IdleAction(MoveActionEnded);
                                    }
                                } else {
                                    zombiesOnZone[j].IdleAction(MoveActionEnded);
                                }
                            }
                        }
                    }
                }
            } else {
                CheckIfAllActivated();
            }
        }

        private void DiscardActionIcon(BoardZombie[] zombiesToDiscard) {
            for (var i = 0; i < zombiesToDiscard.Length; i++) {
                zombiesToDiscard[i].DiscardAction();
            }
        }

        private void MoveActionEnded() {
            activatedZombies++;
            CheckIfAllActivated();
        }

        private void AttackActionEnded(BoardZone attackedZone) {
            attackedZones.Add(attackedZone);
            activatedZombies++;
            CheckIfAllActivated();
        }

        /// <summary>
        /// Runs the attack step once every counted zombie has reported. Both counters and
        /// attackedZones are reset first, so the next round starts from zero.
        /// </summary>
        private void CheckIfAllActivated() {
            if (zombiesToActivate == activatedZombies) {
                zombiesToActivate = 0;
                activatedZombies = 0;
                attackedZones.Clear();

                PerformeAttack();
            }
        }

        /// <summary>
        /// Выполняет атаку персонажей, на которых нападают зомби.
        /// </summary>
        private void PerformeAttack() {
            // All queued zombies attack together and one sound plays for the whole group; with an
            // empty queue the round goes straight to FinishActivation.
            if (attackingZombies.Count > 0) {

                _turnCameraContoll.ZombieAttack();
                
                foreach (var zombie in attackingZombies) {
                    zombie.AttackAction(AttackActionEnded);
                }

                PlayAttackSound();
            } else {
                BoardGameController.Instance.StartCoroutine(FinishActivation());
            }
        }

        /// <summary>
        /// Инициализирует атаку зомби, в конечной локации перемещения, если таковые игроки есть.
        /// </summary>
        private void ReadyToAttack() {
            myZombie.AttackAction(() => PerformeAttack());
        }

        /// <summary>
        /// Starts FinishActivation once the number of finished attacks reaches the queue size.
        /// </summary>
        private void AttackActionEnded() {
            attackedZombies++;
            if (attackedZombies >= attackingZombies.Count)
                BoardGameController.Instance.StartCoroutine(FinishActivation());
        }

        private IEnumerator FinishActivation() {
            // If the mission is no longer ongoing, the coroutine stops without ending the turn or
            // clearing the round's state.
            if (boardController.MissionManager.MissionStatus != Missions.MissionStatus.OnGoing) {
                yield break;
            }

            //hit frame
            var characters = boardController.BoardCharacters;
            if (attackingZombies.Count > 0) {
                for (var i = 0; i < characters.Count; i++) {
                    // A hit frame is shown only for a character that is dead now but was alive in
                    // the round's snapshot; each frame holds the coroutine for 2.2 s.
                    if (characters[i].Health.IsDead && !charactersIsDeadState[i]) {
                        UIManager.Instance.GeneralFrontUI.InstersitialsManager.HitFrameInterstitial.ShowHitFrame(characters[i]);
                        yield return new WaitForSeconds(2.2f);
                    }
                }
            }

            attackedZombies = 0;
            attackingZombies.Clear();

            _turnCameraContoll.ZombieTurnEnded();

            // Zombies with action points left get another full round, with fresh move plans and a
            // new dead-state snapshot.
            if (IsActivationPossible) {
                ZombieActivation();
            } else {
                //use roten
                foreach (var character in rotenUsed) {
                    // Rotten uses gathered across all rounds are applied once here, before the
                    // half-second pause and EndTurn.
                    character.Skills.UseSkill(ConstantsSkills.Skill.rotten);
                }
                yield return new WaitForSeconds(0.5f);
                rotenUsed.Clear();
                BoardGameController.Instance.EndTurn();
            }
        }

        private void DefineMoveInfo() {
            zonesToMoveInfo.Clear();

            // ZombieActivation recounts right after this call, so both counts come from the same
            // board state.
            zombiesToActivate = GetCountOfActiveZombies();

            if (zombiesToActivate > 0) {
                var mapZones = BoardGameController.Instance.BoardInfoHolder.AllMapZones;

                for (var i = 0; i < mapZones.Count; i++) {
                    var zombiesOnZone = GetActiveZombiesInZone(mapZones[i]);

                    if (zombiesOnZone.Count > 0) {
                        if (mapZones[i].GetZoneCharacters().Count > 0) {
                            // A zone with characters targets itself at distance 0, which
                            // SortByDistance puts first.
                            zonesToMoveInfo.Add(new ZoneMoveInfo(mapZones[i], new BoardZone[] { mapZones[i] }, 0));
                        } else {
                            // The zones are shuffled and the path is planned to the first one, so
                            // when several qualify the choice is random.
                            var zonesVisibleForCharacters = FieldOfViewHelpers.GetZonesWithVisibleCharacters(mapZones[i]).OrderBy(n => Random.value).ToList();

                            if (zonesVisibleForCharacters.Count > 0) {
                                var distanceToFirst = 0;
                                var walkableFirstZones = pathFinding.GetMoveZones(mapZones[i], zonesVisibleForCharacters[0], out distanceToFirst).ToArray();
                                zonesToMoveInfo.Add(new ZoneMoveInfo(mapZones[i], walkableFirstZones, distanceToFirst));
                            } else {
                                var distanceToNoize = 0;
                                // With no such zone the zombies head for the noisest zone, and
                                // distanceToNoize becomes the sort key.
                                var noisestZone = BoardGameController.Instance.BoardNoiseManager.NoisestZone;
                                var walkableDefaultZones = pathFinding.GetMoveZones(mapZones[i], noisestZone, out distanceToNoize).ToArray();
                                zonesToMoveInfo.Add(new ZoneMoveInfo(mapZones[i], walkableDefaultZones, distanceToNoize));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bubble sort by ascending distance that repeats passes until one makes no swap; equal
        /// distances keep their map order.
        /// </summary>
        private void SortByDistance() {
            var sortWasDone = true;

            while (sortWasDone) {
                sortWasDone = false;

                for (var i = 1; i < zonesToMoveInfo.Count; i++) {
                    if (zonesToMoveInfo[i - 1].distance > zonesToMoveInfo[i].distance) {
                        var temp = zonesToMoveInfo[i - 1];
                        zonesToMoveInfo[i - 1] = zonesToMoveInfo[i];
                        zonesToMoveInfo[i] = temp;

                        sortWasDone = true;
                    }
                }
            }
        }

        private struct ZoneMoveInfo {
            public BoardZone zone;
            public BoardZone[] nextZones;
            public int distance;


            public ZoneMoveInfo(BoardZone _zone, BoardZone[] _nextZones, int _distance) {
                zone = _zone;
                nextZones = _nextZones;
                distance = _distance;
            }
        }

        private List<BoardCharacter> GetRotenCharactersInZone (BoardZone zone) {
            return zone.GetZoneCharacters().Where(x => x.Skills.HasSkill(ConstantsSkills.Skill.rotten)).ToList();
        }

        /// <summary>
        /// A zombie counts as active while it has action points left; rounds repeat until this
        /// reaches 0.
        /// </summary>
        private int GetCountOfActiveZombies() {
            var zombiesCount = 0;

            var boardZombies = BoardGameController.Instance.BoardInfoHolder.AllMapZombies;
            var count = boardZombies.Count;

            for (var i = 0; i < count; i++) {
                if (boardZombies[i].LeftActionPoints > 0) {
                    zombiesCount++;
                }
            }

            return zombiesCount;
        }

        private List<BoardZombie> GetActiveZombiesInZone(BoardZone zone) {
            var activeZombies = new List<BoardZombie>();

            var zoneZombies = zone.GetZoneZombies();
            var count = zoneZombies.Count;

            for (var i = 0; i < count; i++) {
                if (zoneZombies[i].LeftActionPoints > 0) {
                    activeZombies.Add(zoneZombies[i]);
                }
            }

            return activeZombies;
        }
        
        
        private void PlayAttackSound() {
            var soundAttackId = GetSoundAttackIdForAttackingZombies();
            if (!string.IsNullOrEmpty(soundAttackId))
                MasterAudio.PlaySoundAndForget(soundAttackId);
        }
        
        private string GetSoundAttackIdForAttackingZombies() {
            var highestZombieType = ZombieType.WALKER;
            foreach (var attackingZombie in attackingZombies) {
                // Any toxic zombie in the queue decides the sound at once. Otherwise the highest
                // ZombieType by enum order wins, so walkers plus one fatty play the fatty sound.
                if (attackingZombie.ZombieSpecies == ZombieSpecies.TOXIC) {
                    return SOUND_ATTACK_ID_TOXIC;
                } else if (attackingZombie.ZombieType > highestZombieType) {
                    highestZombieType = attackingZombie.ZombieType;
                }
            }            
            switch (highestZombieType) {
                case ZombieType.WALKER: return SOUND_ATTACK_ID_WALKER;
                case ZombieType.RUNNER: return SOUND_ATTACK_ID_RUNNER;
                case ZombieType.FATTY: return SOUND_ATTACK_ID_FATTY;
                case ZombieType.ABOMB:
                case ZombieType.ABOMINATION: return SOUND_ATTACK_ID_ABOMINATION;
            }
            // Types not in the switch yield an empty id, and PlayAttackSound then plays nothing.
            return string.Empty;
        }
    }
}
