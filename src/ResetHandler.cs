/*
 * Defers tearing down the previous run's visuals until the track has moved on. StartReset
 * snapshots the current track sections, acquired obstacles and active sequences, then listens for
 * track section traversal events. The first completion after StartReset is skipped, and the second
 * one resets explosions, hides the snapshotted track pieces and sequences, releases the obstacles
 * and unsubscribes. ResetPending stays true from StartReset until that cleanup, and RushGameMode
 * checks it to block restarts and pausing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetHandler {
	private List<TrackSection> m_trackSections = new List<TrackSection>();
	private List<Obstacle> m_obstacles = new List<Obstacle>();

	private TrackController m_trackController;
	private ObstaclesData m_obstaclesData;
	private ExplosionController m_explosionController;
	private BackgroundGrid m_uiGrid;
	
	private TrackSectionSequence m_sequence;
	private List<TrackSectionSequence> m_previousStillActiveSequences;
	private bool m_firstTrackSectionTraversed;
	
	private bool m_resetPending;

	public bool ResetPending { get { return m_resetPending; } }
	
	public ResetHandler(TrackController trackController, ObstaclesData obstaclesData, ExplosionController explosionController, BackgroundGrid uiGrid) {
		m_trackController = trackController;
		m_obstaclesData = obstaclesData;
		m_explosionController = explosionController;
		m_uiGrid = uiGrid;
	}
	
	public void StartReset() {
		m_trackSections.Clear();
		m_obstacles.Clear();
		m_sequence = null;
		
	    m_trackSections.AddRange(m_trackController.CurrentSections);
		m_obstacles.AddRange(m_obstaclesData.AquiredObstacles);
		m_sequence = m_trackController.CurrentSequence;
		// Copied into a new list so later changes to the controller's list don't alter this
		// snapshot.
		m_previousStillActiveSequences = new List<TrackSectionSequence>(m_trackController.PreviousStillActiveSequences);
		m_firstTrackSectionTraversed = false;
		
		TrackController.OnTrackSectionTraversalComplete += CompleteReset;

		// The grid reset is scheduled half a second after StartReset, independently of any
		// traversal.
		Timer.DelayedCall(0.5f, m_uiGrid.ForceReset);

		m_resetPending = true;
	}
	
	void CompleteReset(TrackSection section) {
		if (m_firstTrackSectionTraversed) {

			m_explosionController.ResetGame();
			
			// Hide any in progress tracks
			foreach (var trackSection in m_trackSections) {
				trackSection.Hide();
			}
			m_trackSections.Clear();
			
			// Release any obstacles
			foreach (var obstacle in m_obstacles) {
				m_obstaclesData.ReleaseObstacle(obstacle);
			}
			m_obstacles.Clear();
			
			// Hide any track sequences
			if (m_sequence != null) {
				m_sequence.Hide();
				m_sequence = null;
			}
			
			if (m_previousStillActiveSequences.Count > 0) {
				foreach (var sequence in m_previousStillActiveSequences) {
					sequence.Hide();
				}
				m_previousStillActiveSequences.Clear();
			}
						
			// After unsubscribing, later traversals no longer trigger cleanup until StartReset
			// subscribes again.
			TrackController.OnTrackSectionTraversalComplete -= CompleteReset;

			m_resetPending = false;
		}
		else {
			m_firstTrackSectionTraversed = true;
		}
		
	}
}
