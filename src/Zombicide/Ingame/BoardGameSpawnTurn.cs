/*
 * Runs the zombie spawn phase of a turn. It finds the zones next to active spawn tokens, ranks
 * them by how near the characters are, and draws a spawn card for each. It then focuses the camera
 * on each zone and spawns into it one at a time, on delays, and ends the turn. Tokens are
 * collected once in the constructor, ordered by their parent's sibling index. StartTurn schedules
 * DOTween delayed calls that share currentId with SkipSpawning, which cancels the pending calls by
 * their common id and spawns everything left at once; both paths end the turn after the last zone.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using DG.Tweening;
using DarkTonic.MasterAudio;

using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;


namespace Selrolor.Zombicide.Ingame {
    public class BoardGameSpawnTurn {
        /// <summary>
        /// Timeline per StartTurn, in seconds: zone k is shown at 1.2 + 2.5k + 1.5 and spawned one
        /// second later. With two zones that is show 2.7, spawn 3.7, show 5.2, spawn 6.2, and
        /// EndTurn one second after the last spawn.
        /// </summary>
        private const float START_SPAWNING_DELAY = 1.2f;
        private const float SHOWING_ZOMBIE_DELAY = 1.5f;
        private const float SPAWNING_ZOMBIE_DELAY = 1f;
        private const float END_SPAWNING_DELAY = 1f;
        
        /// <summary>
        /// Every scheduled show and spawn call carries this id, so SkipSpawning can kill them all
        /// in one call. The final delayed EndTurn has no id, so it still fires after a skip.
        /// </summary>
        private const string SKIPPING_DOTWEEN_LABEL = "skip_zombie_spawning";

        private readonly BoardGameController boardController;
        private readonly MonoBehaviour corutineHandler;
        private readonly BoardGameSpawnerManager spawnerManager;

        private List<Vector2> spawnPositions = new List<Vector2>();
        private List<BoardZone> spawnZones = new List<BoardZone>();
        private List<Vector2> positionsToShow = new List<Vector2>();

        /// <summary>
        /// Parallel to spawnZones after sorting: spawnInfos[i] is the card spawned into
        /// spawnZones[i].
        /// </summary>
        private SpawnInfo[] spawnInfos;
        /// <summary>
        /// Indexed by the sibling index of each token's parent, so DefineSpawnZonesAndPositons
        /// visits tokens in that order.
        /// </summary>
        private BoardZombieSpawnerToken[] spawnTokens;
        private Vector2 mapCenter;
        /// <summary>
        /// Index of the next zone to show and spawn; the show callback, the spawn callback and
        /// SkipSpawning all step through spawnZones with it.
        /// </summary>
        private int currentId;

        public BoardGameSpawnTurn(BoardGameController boardController, MonoBehaviour corutineHandler, BoardGameSpawnerManager spawnerManager) {
            this.boardController = boardController;
            this.corutineHandler = corutineHandler;
            this.spawnerManager = spawnerManager;

            // Clicking outside a spawn sequence finds currentId already at the end of spawnZones
            // (or both at zero), so nothing is spawned.
            UIManager.Instance.ZombieSpawnUi.SkipSpawnTurnButton.onClick.AddListener(SkipSpawning);
            
            // Restores the first-spawn flag, so a resumed session passes GetRandomSpawnCard the
            // same flag an uninterrupted session would.
            if (boardController.AutoSaveManager.GetSavedSessionData() != null) {
                FirstSpawnDone = boardController.AutoSaveManager.GetSavedSessionData().firstSpawnDone;
            }
            
            mapCenter = boardController.BoardInfoHolder.MapInfo.MapCenter;
            DefineSpawnTokens(boardController.BoardInfoHolder);
        }


        public bool FirstSpawnDone { get; set; }

        public bool HasAnySpawners { get { return spawnTokens.Length > 0; } }

        public void StartTurn() {
            DefineSpawnZonesAndPositons();

            // No active token means nothing to show, so the turn ends immediately without
            // scheduling anything.
            if (spawnZones.Count == 0) {
                boardController.EndTurn();

                return;
            }
            
            var dangerLevel = boardController.BoardDangerLevel.DangerLevel;
            
            spawnInfos = new SpawnInfo[spawnZones.Count];

            // One card is drawn per entry in spawnZones, so a zone with two active tokens gets two
            // cards. The flag is true only on the first spawn turn of the session.
            for (var i = 0; i < spawnInfos.Length; i++)
                spawnInfos[i] = spawnerManager.GetSpawnInfo(spawnerManager.GetRandomSpawnCard(dangerLevel, !FirstSpawnDone));

            FirstSpawnDone = true;


            currentId = 0;
            var delayTimer = START_SPAWNING_DELAY;

            for (var i = 0; i < spawnInfos.Length; i++) {
                delayTimer += SHOWING_ZOMBIE_DELAY;
                // ShowNextZombie reads currentId when it fires. The previous zone's spawn fires
                // 1.5 s earlier and advances it, so each show lands on the zone about to spawn.
                DOVirtual.DelayedCall(delayTimer, ShowNextZombie).SetId(SKIPPING_DOTWEEN_LABEL);
                delayTimer++;
                DOVirtual.DelayedCall(delayTimer, () => SpawnNextZombie()).SetId(SKIPPING_DOTWEEN_LABEL);
            }
        }        
        
        /// <summary>
        ///     Установка информации о токенах возле входов в локации, где могут появляться зомби
        /// </summary>
        private void DefineSpawnTokens(BoardGameBoardInfoHolder boardInfo) {            
            // Precondition: each token's parent has a distinct sibling index below the spawner
            // count. Otherwise the write goes out of range, or a slot stays null and Init below
            // fails on it.
            var spawners = boardInfo.AllMapSpawners;
            spawnTokens = new BoardZombieSpawnerToken[spawners.Count];
            foreach (var token in spawners) {
                var spawnerId = token.transform.parent.GetSiblingIndex();
                spawnTokens[spawnerId] = token;
            }
            foreach (var token in spawnTokens) {
                token.Init();
            }
        }

        /// <summary>
        ///     Отображение очередного зомби, который будет спавниться
        /// </summary>
        private void ShowNextZombie() {
            CameraMover.Instance.ShowAllPositions(new [] { (Vector2)spawnZones[currentId].Positon }, false);
        }

        /// <summary>
        /// Спавн следующего зомби.
        /// </summary>
        private void SpawnNextZombie(bool skipSpawning = false) {                      
            // The skip path spawns without animation.
            var spawnIsAnimated = !skipSpawning;            
            spawnerManager.SpawnInZone(spawnZones[currentId], spawnInfos[currentId], spawnIsAnimated);
            
            currentId++;
            if (currentId == spawnZones.Count) {
                // When skipping, the last zone ends the turn at once; otherwise EndTurn runs one
                // second after the last spawn call.
                if (skipSpawning) {
                    boardController.EndTurn();
                } else {
                    DOVirtual.DelayedCall(END_SPAWNING_DELAY, boardController.EndTurn);
                }
            }
        }        

        /// <summary>
        /// Ищет все зоны, возле которых зомби должны спавниться на текущем ходу.
        /// </summary>
        private void DefineSpawnZonesAndPositons() {
            // Rebuilt from scratch each turn from the tokens' current active state.
            spawnZones.Clear();
            spawnPositions.Clear();
            positionsToShow.Clear();
            
            var allMapZones = boardController.BoardInfoHolder.AllMapZones;
            
            // Every map zone gets an entry, so zones without tokens take part in the position
            // ranking with no positions added.
            var zoneImportances = new Dictionary<BoardZone, ZoneImportanceData>();            
            foreach (var mapZone in allMapZones) {
                zoneImportances[mapZone] = new ZoneImportanceData(mapZone);
            }


            foreach (var spawnToken in spawnTokens) {
                if (!spawnToken.IsActive()) {
                    continue;
                }
                
                var spawnZone = spawnToken.GetZone();
                spawnZones.Add(spawnZone);
                spawnPositions.Add(spawnToken.transform.position);   
                zoneImportances[spawnZone].Positions.Add(spawnToken.transform.position);
                // A zone with several active tokens is listed once per token and gains one
                // importance point per token.
                zoneImportances[spawnZone].Importance++;
            }

            SortSpawnZones();
            positionsToShow = ZoneImportanceCalculator.GetMostImportantPositions(zoneImportances.Values.ToList());
        }
        
        /// <summary>
        /// Сортируем зоны, где происходит спавн, по убыванию их значимости.
        /// </summary>
        private void SortSpawnZones() {
            var spawnerZonesImportanceMap = GetSpawnerZonesImportances();
            // OrderByDescending is stable, so zones of equal importance keep token order. A zone
            // listed twice has a single map entry and stays adjacent after sorting.
            spawnZones = spawnZones.OrderByDescending(zone => spawnerZonesImportanceMap[zone]).ToList();
        }

        /// <summary>
        /// Собираем информацию о значимости зон, где должны спавниться зомби.
        /// </summary>
        private Dictionary<BoardZone, int> GetSpawnerZonesImportances() {
            var importanceMap = new Dictionary<BoardZone, int>();

            foreach (var zone in spawnZones) {
                // Each search starts from the zone alone at distance 0 with a fresh visited list.
                var importance = GetZoneImportance(new List<BoardZone>() { zone }, new List<BoardZone>(), 0);
                importanceMap[zone] = importance;
            }

            return importanceMap;
        }

        /// <summary>
        /// Breadth-first search in rings: each call checks one ring of zones and returns as soon as
        /// that ring holds characters. Otherwise it marks the ring visited and recurses on the
        /// unvisited neighbours at distance + 1. It returns 0 once no zones are left to check.
        /// </summary>
        private int GetZoneImportance(List<BoardZone> zonesToCheck, List<BoardZone> zonesChecked, int currentDistance) {
            /** Вычисляем значимость зоны: ищем ближайший уровень соседних зон, на котором
                находятся персонажи, и учитываем расстояние до него и количество персонажей.
            */
            
            if (zonesToCheck.Count == 0) {
                return 0;
            }

            var charactersCount = 0;
            foreach (var zone in zonesToCheck) {
                charactersCount += zone.GetZoneCharacters().Count;
            }
            
            if (charactersCount > 0) {
                return CalculateImportance(currentDistance, charactersCount);
            }

            zonesChecked.AddRange(zonesToCheck);
            var nextZonesToCheck = new List<BoardZone>();
            foreach (var zoneToCheck in zonesToCheck) {
                var walkableNeighborZones = zoneToCheck.GetNeighborZones(BoardZone.ConnectionType.ANY);
                foreach (var neighborZone in walkableNeighborZones) {
                    // Both checks keep a zone from being queued twice, so the search ends after
                    // every reachable zone has been visited.
                    if (!zonesChecked.Contains(neighborZone) && !nextZonesToCheck.Contains(neighborZone)) {
                        nextZonesToCheck.Add(neighborZone);
                    }
                }
            }

            return GetZoneImportance(nextZonesToCheck, zonesChecked, currentDistance + 1);
        }

        /// <summary>
        /// В зависимости от того на каком уровне в иерархии соседних комнат, находится локаци со спавном зомби и
        /// количество персонажей в этой локации, подсчитывается значимость этой локации
        /// </summary>
        private int CalculateImportance(int distance, int charactersCount) {
            // Each step of distance costs 10 points, so distance outweighs headcount unless counts
            // differ by 10 or more. For example, distance 0 with 1 character gives 1001, distance
            // 1 with 3 gives 993, and distance 1 with 12 gives 1002.
            int importance = (100 - distance) * 10;
            return importance + charactersCount;
        }


        /// <summary>
        /// Спавнит сразу всех зомби из спавн-карт, пропуская анимации.
        /// </summary>
        public void SkipSpawning() {
            // Kills only the scheduled show and spawn calls, then spawns every remaining zone
            // without animation; the last of those spawns ends the turn.
            DOTween.Kill(SKIPPING_DOTWEEN_LABEL);
            
            while (currentId < spawnZones.Count) {
                SpawnNextZombie(true);
            }
        }
    }
}
