#!/usr/bin/env python3
"""Stand-in for the board: the arcade interface board that the configuration tool sets up over a
serial port. It sits on a pseudo-terminal whose slave it links at /dev/<link> (run it inside
privdev.sh's private /dev), keeps its settings, changes them on "set" commands, writes them to its
settings file (its EEPROM) on "save" and reads them back on "reset". It prints each command it
receives on its standard output.

Usage: board.py LINK [--settings FILE (board-settings.txt)] [--video RATE]
"""
import argparse, os, signal, sys, time, tty

VERSION = 'Stand-in board 1.0'
DEFAULTS = {'brightness': '0', 'vert filter': '0', 'controller mode': '2',
            'start and credit': 'keys', 'audio': 'auto'}
# Each "set" command: its prefix, the setting it changes, and the text it takes (lower-cased; for the
# controller mode its leading number, as in "2 Player, 6 Button") mapped to the value kept.
SETTERS = [('set brightness ', 'brightness', {str(n): str(n) for n in range(4)}),
           ('set vert filter ', 'vert filter', {str(n): str(n) for n in range(8)}),
           ('set controller mode ', 'controller mode', {'2': '2', '4': '4'}),
           ('set start and credit to ', 'start and credit', {'keys': 'keys', 'buttons': 'buttons'}),
           ('set audio to ', 'audio', {'auto switch': 'auto', 'force analog': 'analog'})]


def load(path):
    settings = dict(DEFAULTS)
    if os.path.exists(path):
        with open(path) as f:
            for line in f:
                name, _, value = line.strip().partition('=')
                if name in settings:
                    settings[name] = value
    return settings


def save(path, settings):
    with open(path, 'w') as f:
        f.writelines('%s=%s\n' % item for item in settings.items())


def answer(command, settings, args):
    """The reply to one command line; changes the settings as the command says."""
    if command == 'ver':
        return VERSION
    if command == 'get video mode':
        return args.video or 'Not Detected'
    if command.startswith('get ') and command[4:] in settings:
        return settings[command[4:]]
    for prefix, name, choices in SETTERS:
        if command.startswith(prefix):
            text = command[len(prefix):].lower()
            value = choices.get(text.split(' ')[0] if name == 'controller mode' else text)
            if value is None:
                return 'ERROR bad value'
            settings[name] = value
            return 'OK'
    if command == 'save':
        save(args.settings, settings)
        return 'Saving OK'
    if command == 'reset':
        return 'OK'
    return 'ERROR unknown command'


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument('link', help='name of the link in /dev, e.g. ttyUSB0')
    parser.add_argument('--settings', default='board-settings.txt', help='settings file (the EEPROM)')
    parser.add_argument('--video', help='video rate detected, e.g. 60')
    args = parser.parse_args()

    master, slave = os.openpty()
    tty.setraw(slave)
    link = os.path.join('/dev', args.link)
    os.symlink(os.ttyname(slave), link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    settings = load(args.settings)
    pending = b''
    try:
        while True:
            pending += os.read(master, 1024)
            while b'\r' in pending:
                line, pending = pending.split(b'\r', 1)
                command = line.decode(errors='replace').strip()
                print(command, flush=True)
                os.write(master, (answer(command, settings, args) + '\r').encode())
                if command == 'reset':
                    # The board restarts: unsaved changes are lost, and it greets when it is up.
                    settings = load(args.settings)
                    time.sleep(1)
                    os.write(master, (VERSION + ' ready\r').encode())
    finally:
        signal.signal(signal.SIGTERM, signal.SIG_IGN)
        os.remove(link)


if __name__ == '__main__':
    main()
